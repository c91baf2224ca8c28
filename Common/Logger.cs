using System.IO;

namespace Common
{
    /// <summary>
    /// Writes a text file given by its full path: Clear creates or empties it, WriteToTextFile
    /// appends the text as it is.
    /// </summary>
    public class Logger
    {
        public string file;

        public void Clear()
        {
            File.WriteAllText(file, "");
        }

        public void WriteToTextFile(string text)
        {
            File.AppendAllText(file, text);
        }
    }
}
