/*
 * Returns the MD5 of a string's UTF-8 bytes as 32 lowercase hex characters, two per digest byte,
 * in digest order.
 */
using System.Security.Cryptography;
using System.Text;

public static class MD52
{
    // MD5静态函数
    public static string GetMD5(string data)
    {
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();

        // 16个位的二进制MD5校验值;
        byte[] b = System.Text.Encoding.UTF8.GetBytes(data);
        b = md5.ComputeHash(b);

        // 字符串化
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < b.Length; i++)
        {
            sb.Append(b[i].ToString("x2"));
        }

        return sb.ToString();
    }
}
