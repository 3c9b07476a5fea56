using System.IO;

namespace SrpEngine
{
    /// <summary>
    /// Small file helpers over System.IO.
    /// </summary>
    public static class FilesUtility
    {
        public static bool IsFileExists(string path)
        {
            return File.Exists(path);
        }

        /// <summary>
        /// Creates the folder that will hold filePath.
        /// </summary>
        public static void InsureDirectory(string filePath)
        {
            string dir = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
        }

        /// <summary>
        /// Size in the given unit: "b", "kb" or "mb" (whole units); -1 when the file is missing.
        /// </summary>
        public static int GetFileSize(string path, string unit)
        {
            if (!File.Exists(path))
            {
                return -1;
            }
            long size = new FileInfo(path).Length;
            return (int)(unit == "kb" ? size / 1024 : unit == "mb" ? size / 1024 / 1024 : size);
        }

        public static void WriteAllText(string path, string content)
        {
            InsureDirectory(path);
            File.WriteAllText(path, content);
        }
    }
}
