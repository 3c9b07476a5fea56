/*
 * Counts non-overlapping occurrences of a substring in a text.
 */
namespace SrpEngine.WebGL
{
    public static class StringUtiltiy
    {
        /// <summary>
        /// Number of non-overlapping occurrences of sub in text.
        /// </summary>
        public static int GetMatchStrCount(string text, string sub)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(sub))
            {
                return 0;
            }
            int count = 0;
            // Each search restarts after the end of the previous match, so "aaaa" with "aa" counts
            // 2, not 3.
            for (int i = text.IndexOf(sub); i >= 0; i = text.IndexOf(sub, i + sub.Length))
            {
                count++;
            }
            return count;
        }
    }
}
