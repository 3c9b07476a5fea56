/*
 * Small web helpers. RequestPost sends a text body by HTTP POST without waiting for the answer;
 * a failure is only logged.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public static class UtilU3d
{
    public static void RequestPost(string url, string content, int timeout = 60)
    {
        var www = UnityWebRequest.Post(url, content, "text/plain");
        www.timeout = timeout;
        Nirvana.Scheduler.RunCoroutine(RequestPostHelper(www));
    }

    private static IEnumerator RequestPostHelper(UnityWebRequest www)
    {
        yield return www.SendWebRequest();
        if (www.result != UnityWebRequest.Result.Success)
        {
            Debug.LogErrorFormat("[UtilU3d] RequestPost失败! {0} result:{1} error:{2}", www.url, www.result, www.error);
        }
        www.Dispose();
    }
}
