/*
 * String helpers for Lua and the channel code: the number of user-visible characters in a string
 * (an emoji or a combined character counts once), and a string's UTF-8 bytes in Base64.
 */
using System;
using System.Globalization;
using System.Text;

public static class StringUtil
{
    public static int GetCharacterCount(string str)
    {
        return string.IsNullOrEmpty(str) ? 0 : new StringInfo(str).LengthInTextElements;
    }

    public static string ToBase64Str(string str)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(str ?? string.Empty));
    }
}
