using System.Windows.Forms;

namespace Common
{
    public class ParseMethods
    {
        public enum ErrorResp { showError, traceError }

        /// <summary>
        /// A value that does not parse gives the default, after the error is shown (showError)
        /// or written to the trace log.
        /// </summary>
        public int ParseInt(string value, string caller, string field, ErrorResp resp, int def)
        {
            int result;
            if (int.TryParse(value, out result))
            {
                return result;
            }
            string message = caller + ": '" + value + "' is not a whole number for " + field + ".";
            if (resp == ErrorResp.showError)
            {
                MessageBox.Show(message);
            }
            else
            {
                TraceLogger.l.TraceError(message);
            }
            return def;
        }
    }
}
