using System;
using System.IO;

namespace Common
{
    /// <summary>
    /// The program's trace log: validation errors, data warnings and timings, one line a call,
    /// in the file the status line names, beside the program. Each start begins a new log.
    /// </summary>
    public class TraceLogger
    {
        public static readonly TraceLogger l = new TraceLogger();
        private readonly string file;

        private TraceLogger()
        {
            file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "omega_trace_log.txt");
            File.WriteAllText(file, "");
        }

        public string FileName
        {
            get { return file; }
        }

        public void TraceError(string message)
        {
            lock (this)
            {
                File.AppendAllText(file, message + Environment.NewLine);
            }
        }
    }
}
