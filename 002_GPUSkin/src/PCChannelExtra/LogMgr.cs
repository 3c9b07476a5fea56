/*
 * Appends timestamped lines to a daily log file in a fixed directory on drive E. Info, Warn and
 * Error differ only in the level tag they pass to Write.
 */
using System.IO;
using System;

namespace PCChannelExtra
{
    public class LogMgr
    {
        public static void Info(string info)
        {
            Write("info", info);
            return;
        }
        public static void Warn(string info)
        {
            Write("Warn", info);
            return;
        }

        public static void Error(string info)
        {
            Write("Error", info);
            return;
        }

        /// <summary>
        /// Each call creates the directory and the day's file when they are absent, appends one
        /// line, and closes the writer again.
        /// </summary>
        private static void Write(string infoLevel, string info)
        {
            string dir = @"e:\MELTEZO_F2\game_logs";
            if (!Directory.Exists(dir)) {
                Directory.CreateDirectory(dir);
            }

            // The file name changes when the local date changes, so each day gets its own log
            // file.
            string path = dir + "/log_" + System.DateTime.Now.ToString("yyyy_MM_dd") + ".log";
            if (!File.Exists(path)) {
                File.Create(path).Close();
            }

            // Each line reads "[timestamp] (level):message", with a 24-hour local timestamp.
            string content = String.Format("[{0}] ({1}):{2}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), infoLevel, info);
            StreamWriter sw = File.AppendText(path);

            sw.WriteLine(content);
            sw.Flush();
            sw.Close();
            return;
        }
    }
}
