using System.IO;
using UnityEngine;

namespace SrpEngine
{
    /// <summary>
    /// Reads files shipped under Application.streamingAssetsPath; a missing file reads as empty.
    /// </summary>
    public static class StreamingAssets
    {
        public static string ReadAllText(string fileName)
        {
            string path = Path.Combine(Application.streamingAssetsPath, fileName);
            return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
        }
    }
}
