/*
 * Adds an extension method that returns a web request's downloaded byte count converted to double.
 */
using UnityEngine.Networking;


/// <summary>
/// UnityWebRequest的拓展方法类.
/// </summary>
public static class WebRequestExteions
{
    /// <summary>
    /// 已经下载的字节数.
    /// </summary>
    public static double GetByteDownloads(this UnityWebRequest webRequest)
    {
        return webRequest.downloadedBytes;
    }
}
