/*
 * Two string helpers. DecodeBase64 turns Base64 into UTF-8 text, drops a prefix whose length comes
 * from its first digit, and XORs the rest with a repeating key. UrlDecode replaces percent
 * escapes.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace SrpEngine.WebGL
{
    public static class DecodeUtility
    {
        /// <summary>
        /// Shared across calls; UrlDecode clears it at the start and end of each call.
        /// </summary>
        private static Dictionary<string, char> replaceDic = new Dictionary<string, char>();

        public static string DecodeBase64(string base64Str, string key)
        {
            int num, num2;
            byte[] bytes = Convert.FromBase64String(base64Str);
            string value = System.Text.Encoding.UTF8.GetString(bytes);
            int length = value.Length;
            // The first character must be a digit; anything else logs an error and returns an
            // empty string.
            string str_num = value.Substring(0, 1);
            int num3;
            if (!int.TryParse(str_num, out num3))
            {
                Debug.LogErrorFormat("Base64Decode fail:{0}", str_num);
                return string.Empty;
            }
            // This equals value.Substring(num3 + 1). For a leading '3', the digit and the next
            // three characters are dropped.
            string str = value.Substring(length - (length - num3 - 1));

            string result = "";
            int num4 = 0;
            int length2 = key.Length;
            int length3 = str.Length;
            for (int i = 0; i < length3; i++)
            {
                // The key repeats: with a 4-character key, the fifth character is combined with
                // key[0] again.
                if (num4 >= length2)
                {
                    num4 = 0;
                }
                num = str[i];
                num2 = key[num4];
                result += ((char)(num ^ num2)).ToString();
                num4++;
            }
            return result;
        }

        public static string UrlDecode(string s)
        {
            // Example: "a%2Fb" becomes "a/b". Each escape becomes one char whose code is the
            // escaped byte.
            string pattern = "%([0-9A-Fa-f]{2})";

            MatchCollection mc = Regex.Matches(s, pattern);

            replaceDic.Clear();
            foreach (Match m in mc)
            {
                string v = m.Groups[1].Value;
                // Repeated escapes are parsed once and reused by the replace step.
                if (!replaceDic.ContainsKey(v))
                {
                    replaceDic.Add(v, (char)int.Parse(v, System.Globalization.NumberStyles.HexNumber));
                }
            }

            s = Regex.Replace(s, pattern, mm => replaceDic[mm.Groups[1].Value].ToString());
            replaceDic.Clear();

            return s;
        }
    }
}
