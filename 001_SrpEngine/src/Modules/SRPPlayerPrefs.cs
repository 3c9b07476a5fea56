/*
 * Routes integer and string preference reads and writes through four static delegate fields, so
 * the host decides where data is stored. Each static method only invokes its matching delegate
 * with the caller's key and value or default.
 */
using UnityEngine;

namespace SrpEngine.Modules
{
    public class SRPPlayerPrefs
    {
        /// <summary>
        /// Each delegate must be assigned before its wrapper is called, since Invoke on an
        /// unassigned field throws NullReferenceException.
        /// </summary>
        public static GetIntAction getIntAction;
        public static SetIntAction setIntAction;
        public static GetStringAction getStringAction;
        public static SetStringAction setStringAction;

        public delegate int GetIntAction(string key, int defaultValue = 0);
        public static int GetInt(string key, int defaultValue = 0)
        {
            return getIntAction.Invoke(key, defaultValue);
        }

        public delegate void SetIntAction(string key, int value);
        public static void SetInt(string key, int value)
        {
            setIntAction.Invoke(key, value);
        }

        public delegate string GetStringAction(string key, string defaultValue = "");
        public static string GetString(string key, string defaultValue = "")
        {
            return getStringAction.Invoke(key, defaultValue);
        }

        public delegate void SetStringAction(string key, string value);
        public static void SetString(string key, string value)
        {
            setStringAction.Invoke(key, value);
        }
    }
}
