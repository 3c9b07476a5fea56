/*
 * Reduces an MD5 hash of a string or a file to a 32-bit number. Both methods hash the input and
 * pack the first four digest bytes, little-endian, into a uint.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;


/// <summary>
/// 获取字符串或文件的MD5
/// </summary>
public static class MD5
{
    /// <summary>
    /// 获取字符串的MD5
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static uint GetMD5FromString(string data)
    {
        var md5Obj = new MD5CryptoServiceProvider();
        var md5Hash = md5Obj.ComputeHash(Encoding.Default.GetBytes(data));
        // Example: digest bytes 01 02 03 04 give 0x04030201, and the remaining twelve bytes are
        // ignored.
        return (((uint)md5Hash[0] & 0xff) | (((uint)md5Hash[1] & 0xff) << 8) | (((uint)md5Hash[2] & 0xff) << 16) | (((uint)md5Hash[3] & 0xff) << 24));
    }

    /// <summary>
    /// 获取文件的MD5
    /// </summary>
    /// <param name="filePath"></param>
    /// <returns></returns>
    public static uint GetMD5FromFile(string filePath)
    {
        try
        {
            using (var file = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                var md5Obj = new MD5CryptoServiceProvider();
                var md5Hash = md5Obj.ComputeHash(file);
                file.Close();

                return (((uint)md5Hash[0] & 0xff) | (((uint)md5Hash[1] & 0xff) << 8) | (((uint)md5Hash[2] & 0xff) << 16) | (((uint)md5Hash[3] & 0xff) << 24));
            }
        }
        catch (Exception ex)
        {
            // Any failure, such as a missing file under FileMode.Open, is rethrown as a plain
            // Exception that carries only the original message.
            throw new Exception("GetMD5FromFile fail:" + ex.Message);
        }
    }
}
