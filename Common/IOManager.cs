using System.IO;

namespace Common
{
    public static class IOManager
    {
        /// <summary>
        /// Creates the folder with its parents.
        /// </summary>
        public static void CreateDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Deletes the folder and all it holds.
        /// </summary>
        public static void DeleteDirectory(string path)
        {
            Directory.Delete(path, true);
        }
    }
}
