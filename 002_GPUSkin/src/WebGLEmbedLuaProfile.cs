/*
 * Buffers profiling text in two static lists, one for CPU and one for memory, and keeps a rough
 * byte count that callers can poll through GetCacheSize. Report joins one list into a JSON object
 * with a traceEvents array, clears that list and hands the text to UploadFile. UploadFile wraps
 * the text as a multipart form file and posts it from a coroutine started on GameRoot.Instance, so
 * GameRoot must exist before any upload. The outcome of the post is only logged, and all state is
 * static and shared by every caller.
 */
using UnityEngine;
using SrpEngine;
using UnityEngine.Networking;
using System.Collections;
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class WebGLEmbedLuaProfile
{
    private static List<string> cpuProfileList = new List<string>();
    private static List<string> memProfileList = new List<string>();
    private static int cacheSize = 0;

    public static void Profile(string content, bool isCpu)
    {
        // Empty or null content is dropped, so it never adds an entry or changes the count.
        if (string.IsNullOrEmpty(content))
        {
            return;
        }

        if (isCpu)
            cpuProfileList.Add(content);
        else
            memProfileList.Add(content);
        // Counts two bytes per UTF-16 char, so a 500-char entry adds 1000.
        cacheSize += content.Length * 2;
    }

    private static string Concat(bool isCpu)
    {
        var profileList = isCpu ? cpuProfileList : memProfileList;
        // An empty list yields an empty string, which Report treats as nothing to upload.
        if (profileList.Count <= 0)
            return string.Empty;
        StringBuilder sb = new StringBuilder();
        sb.Append("{\n\"traceEvents\": [\n");
        foreach(var pl in profileList)
        {
            sb.Append(pl);
            sb.AppendLine();
        }
        // Cuts the line breaks and the comma after the final entry, whichever line break the
        // entry or the platform ends with, before the array is closed.
        int end = sb.Length;
        while (end > 0 && char.IsWhiteSpace(sb[end - 1])) end--;
        if (end > 0 && sb[end - 1] == ',') end--;
        sb.Length = end;
        sb.Append("]}");
        // Only the chosen list is emptied; the other keeps its entries for a later report.
        profileList.Clear();
        return sb.ToString();
    }

    public static void Report(string fileName, bool isCpu)
    {
        string profile = Concat(isCpu);
        if (!string.IsNullOrEmpty(profile))
            UploadFile(fileName, profile, "application/json");
        // The count is reset on every call, whether or not anything was uploaded.
        cacheSize = 0;
    }

    public static int GetCacheSize()
    {
        return cacheSize;
    }

    public static void ReportAssetInfo(string fileName)
    {
    }

    public static void ReportGameObjectInfo(string fileName)
    {
    }

    public static void ReportBundleInfo(string fileName)
    {
    }
    public static void SaveFile(string fileName, string content)
    {
        // Writes under a BundleCache folder in the persistent data path.
        string path = string.Format("{0}/BundleCache/{1}", Application.persistentDataPath, fileName);
        FilesUtility.WriteAllText(path, content);
        Debug.LogErrorFormat("[WebGLChannelAgent] 保存文件成功 {0}", path);
    }
    public static void UploadFile(string fileName, string content, string mimeType = "application/json")
    {
        Debug.LogErrorFormat("[WebGLChannelAgent] UploadFile Succ {0}", fileName);
        WWWForm postData = new WWWForm();
        var bytes = System.Text.Encoding.Default.GetBytes(content);
        postData.AddBinaryData("file", bytes, fileName, mimeType);
        RequestPostWWWForm("http://203.0.113.10:3002/profile/report", postData, 120);
    }

    /// <summary>
    /// Returns at once; the request runs later as a coroutine and its result is not passed back to
    /// the caller.
    /// </summary>
    public static void RequestPostWWWForm(string url, WWWForm postData, int timeout = 60)
    {
        GameRoot.Instance.StartCoroutine(RequestPostHelper(url, postData, timeout));
    }

    private static IEnumerator RequestPostHelper(string url, WWWForm postData, int timeout = 60)
    {
        // The using block disposes the request once the coroutine resumes after sending; timeout
        // is in seconds.
        using (UnityWebRequest www = UnityWebRequest.Post(url, postData))
        {
            www.timeout = timeout;
            yield return www.SendWebRequest();
            if (www.result == UnityWebRequest.Result.ConnectionError
                || www.result == UnityWebRequest.Result.DataProcessingError
                || www.result == UnityWebRequest.Result.ProtocolError)
            {
                Debug.LogErrorFormat("RequestPost失败! {0} result:{1} error:{2}", url, www.result, www.error);
            }
            else
            {
                Debug.LogErrorFormat("RequestPost成功 {0}", url);
            }
        }
    }
}
