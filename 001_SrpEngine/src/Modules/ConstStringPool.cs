using System.Globalization;

namespace SrpEngine.Modules
{
    /// <summary>
    /// Strings made once and then reused, so the per-frame log time stamp allocates no new number
    /// strings.
    /// </summary>
    public static class ConstStringPool
    {
        /// <summary>
        /// Covers every part of a time of day: hours, minutes, seconds and milliseconds (0..999).
        /// </summary>
        static string[] timeStrings = new string[1000];

        /// <summary>
        /// At least two digits, zero-padded: 6 gives "06", 919 gives "919". Values outside 0..999
        /// are formatted the same way but not kept.
        /// </summary>
        public static string GetTimeIntern(int value)
        {
            if (value < 0 || value >= timeStrings.Length)
            {
                return value.ToString("D2", CultureInfo.InvariantCulture);
            }
            string str = timeStrings[value];
            if (str == null)
            {
                str = value.ToString("D2", CultureInfo.InvariantCulture);
                timeStrings[value] = str;
            }
            return str;
        }
    }
}
