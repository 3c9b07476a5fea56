/*
 * Downloads an image from a URL and shows it in a RawImage. LoadUrlImg ignores a null or empty URL
 * and hands DownSprite to Scheduler.RunCoroutine. On success DownSprite assigns the texture,
 * enables the image and then calls the optional callback.
 */
using System;
using System.Collections;

using Nirvana;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.Events;

public static class RawImageExtensions
{
    public static void LoadUrlImg(this RawImage image, string url, Action<Texture2D> complete = null)
    {
        if (string.IsNullOrEmpty(url))
        {
            return;
        }
        Scheduler.RunCoroutine(DownSprite(image, url, complete));
    }


    public static IEnumerator DownSprite(RawImage rawImage, string url, Action<Texture2D> complete)
    {
        using (UnityWebRequest request = UnityWebRequest.Get(url))
        {
            // Passing true requests a readable texture, so its pixels stay accessible on the CPU.
            DownloadHandlerTexture texDl = new DownloadHandlerTexture(true);
            request.downloadHandler = texDl;
            yield return request.SendWebRequest();
            // A failed request or a body that is not an image only logs an error; the callback is
            // not called in either case.
            if (request.result != UnityWebRequest.Result.Success)
            {
                Debug.LogError(request.error);
            }
            else
            {
                if (texDl.texture == null)
                {
                    Debug.LogErrorFormat("LoadSprite {0} for RawIamge is not a image.", url);
                    yield break;
                }

                rawImage.texture = texDl.texture;
                rawImage.enabled = true;


                complete?.Invoke(texDl.texture);
            }
        }
    }
}
