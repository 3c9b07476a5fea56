using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using LuaInterface;

namespace SrpEngine.WebGL
{
    public class WebGLWebAudio
    {
        #region 对外API
        [NoToLua]
        public static int totalAudioClipCount = 0;
        [NoToLua]
        public static int totalAudioClipSize = 0;
        [NoToLua]
        public static int totalDownloadAudioClipCount = 0;
        [NoToLua]
        public static int totalDownloadAudioClipSize = 0;

        public static bool UseCache
        {
            get
            {
#if UNITY_IPHONE || UNITY_ANDROID
                return true;
#elif UNITY_WEBGL
                return true; //iOS的AudioClip创建后立即获得的length是0
#else
                return false;
#endif
            }
        }
        private static bool NeedUnloadAudioClip
        {
            get
            {
#if UNITY_IPHONE || UNITY_ANDROID
                return true;
#elif UNITY_WEBGL
                return true; //Android会自动释放，iOS保留用完会闪退
#else
                return true;
#endif
            }
        }

        static Dictionary<string, WebGLWXAudioSetting.Mixer> audioMixerDic = new Dictionary<string, WebGLWXAudioSetting.Mixer>();
        static Dictionary<string, WebGLWXAudioSetting.AudioCliptem> audioSettingDic = new Dictionary<string, WebGLWXAudioSetting.AudioCliptem>();
        static Stack<AudioSourceItem> audioSourcePool = new Stack<AudioSourceItem>();
        static Dictionary<string, AudioClipItem> audioClipItemDic = new Dictionary<string, AudioClipItem>();
        static List<AudioSourceItem> logicPlayingList = new List<AudioSourceItem>();
        static Queue<AudioClipItem> waitDownloadAudioClipQueue = new Queue<AudioClipItem>();
        static float bgmVoulme = 1;
        static float audioClipVolume = 1f;
        static string audioRootUrl = "";
        static int downloadingCount = 0;
        static int maxDownloadingCount = 5;
        static string cacheRootPath = Application.persistentDataPath + "/Assets";
        static string muteBgmPath = null;
        static GameObject webGLAudioRoot = null;
        static bool isInitialized = false;
        public static void Initialize()
        {
            if (isInitialized)
            {
                return;
            }
            isInitialized = true;
        }
        [NoToLua]
        public static void OnGameStop()
        {
            if (!isInitialized)
                return;
            isInitialized = false;
            muteBgmPath = String.Empty;
            audioRootUrl = String.Empty;
            downloadingCount = 0;

            audioSourcePool.Clear();
            logicPlayingList.Clear();
            waitDownloadAudioClipQueue.Clear();

            if (webGLAudioRoot != null)
            {
                GameObject.Destroy(webGLAudioRoot);
                webGLAudioRoot = null;
            }

            if (NeedUnloadAudioClip)
            {
                totalAudioClipCount = 0;
                totalAudioClipSize = 0;
                totalDownloadAudioClipCount = 0;
                totalDownloadAudioClipSize = 0;

                foreach (var item in audioClipItemDic)
                {
                    AudioClipItem clipItem = item.Value;
                    if (clipItem.audioClip != null)
                    {
                        clipItem.audioClip.UnloadAudioData();
                        GameObject.Destroy(clipItem.audioClip);
                    }
                }
                audioClipItemDic.Clear();
            }
        }

        static void TryCreateAudioRoot()
        {
            if (webGLAudioRoot != null)
            {
                return;
            }
            webGLAudioRoot = GameObject.Find("GameRoot/WebGLAudio");
            if (webGLAudioRoot == null)
            {
                webGLAudioRoot = new GameObject("WebGLAudio");
                webGLAudioRoot.transform.SetParent(GameObject.Find("GameRoot").transform);
                GameObject.DontDestroyOnLoad(webGLAudioRoot);
            }
        }
        [NoToLua]
        public static void Update()
        {
            if (!isInitialized) return;
            UpdateDownloadAudioClip();
            UpdatePlayingList();
            UpdateUnloadAudioClip();
        }
        [NoToLua]
        public static string GetAudioRootUrl()
        {
            if (!String.IsNullOrEmpty(audioRootUrl))
            {
                return audioRootUrl;
            }
            string temp = "/StreamingAssets";

            audioRootUrl = GameRoot.GetUpdateUrl().Replace(temp, "").Replace("/Web/PC", "").Replace("/Web/Mobile", "").Replace("/Android", "").Replace("/IOS", "").Replace("/Windows", "");
            audioRootUrl += "/Assets";
            return audioRootUrl;
        }

        static string GetAudioQualityPath(string path)
        {
            WebGLWXAudioSetting.AudioCliptem audioCliptem;
            if (WebGLDevice.platform == WebGLDevice.PlatformName.iosWeb || WebGLDevice.platform == WebGLDevice.PlatformName.androidWeb)
            {
                if (audioSettingDic.TryGetValue(path, out audioCliptem) && !String.IsNullOrEmpty(audioCliptem.minQualityPath))
                {
                    return audioCliptem.minQualityPath;
                }
            }
            if (audioSettingDic.TryGetValue(path, out audioCliptem) && !string.IsNullOrEmpty(audioCliptem.lowQualityPath))
            {
                return audioCliptem.lowQualityPath;
            }
            return path;
        }

        public static void SetAudioSetting(WebGLWXAudioSetting setting)
        {
            audioSettingDic.Clear();
            for (int i = 0; i < setting.audioList.Count; i++)
            {
                var clipItem = setting.audioList[i];
                audioSettingDic.Add(clipItem.path, clipItem);
            }
            audioMixerDic.Clear();
            for (int i = 0; i < setting.mixerList.Count; i++)
            {
                var mixer = setting.mixerList[i];
                audioMixerDic.Add(mixer.name, mixer);
            }
        }
        static float GetMixVolume(string path, bool isBgm)
        {
            float volume = isBgm ? bgmVoulme : audioClipVolume;
            float minVolume = volume;
            WebGLWXAudioSetting.AudioCliptem audioItem;
            if (audioSettingDic.TryGetValue(path, out audioItem))
            {
                WebGLWXAudioSetting.Mixer mixerItem;
                if (!string.IsNullOrEmpty(audioItem.mixerGroup) && audioMixerDic.TryGetValue(audioItem.mixerGroup, out mixerItem))
                {
                    minVolume = Mathf.Max(0, volume + mixerItem.volume);
                }
            }
            if (minVolume > 1 && WebGLDevice.IsWindowsWx()) //微信windows要求策划数值范围是0-1
            {
                minVolume = 1;
            }

            return minVolume;
        }
        public static void SetVolume(float volume, bool isBgm)
        {
            if (isBgm)
            {
                bgmVoulme = volume;
            }
            else
            {
                audioClipVolume = volume;
            }
            for (int i = logicPlayingList.Count - 1; i >= 0; i--)
            {
                AudioSourceItem item = logicPlayingList[i];
                if (item.isBgm == isBgm)
                {
                    item.SetVolume(GetMixVolume(item.path, isBgm));
                }
            }
            if (!String.IsNullOrEmpty(muteBgmPath) && bgmVoulme > 0)
            {
                PlayBgm(muteBgmPath);
            }
        }

        public static void PlayBgmInId(int pathId)
        {
            PlayBgm(StringPool.IdToLuaString(pathId));
        }

        public static void PlayBgm(string path)
        {
            StopBgm();
            path = GetAudioQualityPath(path);
            if (bgmVoulme <= 0)
            {
                muteBgmPath = path;
                return;
            }
            muteBgmPath = String.Empty;
            AudioSourceItem item = TryGetOrCreateAudioSourceItem(path, true, true);
            if (item != null)
            {
                item.TryPlayClip();
                logicPlayingList.Add(item);
            }
            return;
        }
        public static void StopBgm()
        {
            for (int i = logicPlayingList.Count - 1; i >= 0; i--)
            {
                AudioSourceItem item = logicPlayingList[i];
                if (item.isBgm)
                {
                    logicPlayingList.RemoveAt(i);
                    item.TryStopClip();
                    ReleaseAudioSourceItem(item);
                }
            }
        }
        public static AudioSourceItem PlayAudioClipInId(int pathId, bool isLoop, Action playEndCallback, Action playStartCallback = null)
        {
            return PlayAudioClip(StringPool.IdToLuaString(pathId), isLoop, playEndCallback, playStartCallback);
        }

        public static AudioSourceItem PlayAudioClip(string path, bool isLoop, Action playEndCallback, Action playStartCallback = null)
        {
            if (!isInitialized) return null;

            if (audioClipVolume <= 0)
            {
                return null;
            }

            path = GetAudioQualityPath(path);
            AudioSourceItem item = TryGetOrCreateAudioSourceItem(path, false, isLoop);
            if (item != null)
            {
                item.playEndCallback = playEndCallback;
                item.playStartCallback = playStartCallback;
                item.TryPlayClip();
                logicPlayingList.Add(item);
            }
            return item;
        }

        public static void StopAudioClip(AudioSourceItem item)
        {
            for (int i = logicPlayingList.Count - 1; i >= 0; i--)
            {
                AudioSourceItem item2 = logicPlayingList[i];
                if (ReferenceEquals(item2, item))
                {
                    item2.TryStopClip();
                    ReleaseAudioSourceItem(item2);
                    logicPlayingList.RemoveAt(i);
                }
            }
        }

        public interface IAudioHandler
        {
            void Seek(float time);
        }

        public class AudioSourceItem : IAudioHandler
        {
            [NoToLua]
            public AudioSource audioSource;
            [NoToLua]
            public bool isBgm;
            [NoToLua]
            public string path;
            [NoToLua]
            public float volume;
            [NoToLua]
            public float beginRealPlayTime;
            [NoToLua]
            public Action playEndCallback;
            [NoToLua]
            public Action playStartCallback;

            [NoToLua]
            public bool isError = false;
            [NoToLua]
            public void Reset()
            {
                playEndCallback = null;
                playStartCallback = null;
                isError = false;
            }
            [NoToLua]
            public void SetVolume(float value)
            {
                if (volume != value)
                {
                    volume = value;
                    audioSource.volume = value;
                }
            }


            [NoToLua]
            public void TryStopClip()
            {
                if (audioSource.clip == null)
                {
                    return;
                }
                if (beginRealPlayTime > 0)
                {
                    audioSource.Stop();
                    beginRealPlayTime = 0;
                }
            }
            [NoToLua]
            public void TryPlayClip()
            {
                if (audioSource.clip == null)
                {
                    return;
                }
                if (beginRealPlayTime == 0)
                {
                    audioSource.Play();
                    if (playStartCallback != null)
                    {
                        playStartCallback();
                    }
                    beginRealPlayTime = SrpEngine.Modules.SRPTime.GetFrameTime();
                }
            }
            [NoToLua]
            public void Seek(float time)
            {
                if (null == audioSource)
                {
                    return;
                }

                audioSource.time = time;
            }

            public bool IsPlayError()
            {
                return isError;
            }

            [NoToLua]
            public bool IsPlayEnd()
            {
                if (beginRealPlayTime > 0 && SrpEngine.Modules.SRPTime.GetFrameTime() - beginRealPlayTime > 1)
                {
                    if (!audioSource.isPlaying)
                    {
                        return true;
                    }
                }
                return false;
            }

        }

        enum DownLoadState
        {
            WaitDownload,
            Downloading,
            DownLoadSucc,
            DownloadFail,
        }
        class AudioClipItem
        {
            public string path;
            public AudioClip audioClip;
            public int refCount;
            public int lastReleaseTimeStamp;
            public int retryCount;
            public DownLoadState loadState;
        }

        static AudioSourceItem TryGetOrCreateAudioSourceItem(string path, bool isBgm, bool isLoop)
        {
            WebGLWXAudioSetting.AudioCliptem audioItem;
            if (!audioSettingDic.TryGetValue(path, out audioItem))
            {
                Debug.LogErrorFormat("[WebGLWebAudio] TryGetOrCreateAudioSourceItem Error! 找不到音频配置 {0}", path);
                return null;
            }
            if (audioItem.ext != ".wav" && audioItem.ext != ".mp3")
            {
                Debug.LogErrorFormat("[WebGLWebAudio] TryGetOrCreateAudioSourceItem Error! 只支持wav和mp3格式，否则ios内存爆炸 {0} {1}", path, audioItem.ext);
                return null;
            }
            AudioSourceItem item = null;
            if (audioSourcePool.Count > 0)
            {
                item = audioSourcePool.Pop();
                item.audioSource.gameObject.SetActive(true);
            }
            else
            {
                TryCreateAudioRoot();
                item = new AudioSourceItem();
                GameObject audioSource = new GameObject("AudioSource");
                audioSource.transform.SetParent(webGLAudioRoot.transform);
                item.audioSource = audioSource.AddComponent<AudioSource>();
                item.audioSource.playOnAwake = false;
            }
            item.audioSource.loop = isLoop;
            item.isBgm = isBgm;
            item.path = path;
            item.SetVolume(GetMixVolume(path, isBgm));
            item.beginRealPlayTime = 0;
            item.audioSource.clip = GetOrLoadAudioClip(path);

            return item;
        }

        static void ReleaseAudioSourceItem(AudioSourceItem audioSourceItem)
        {
            audioSourceItem.audioSource.clip = null;
            ReleaseAudioClip(audioSourceItem.path);

            if (audioSourcePool.Count < 50)
            {
                audioSourceItem.audioSource.gameObject.SetActive(false);
                audioSourcePool.Push(audioSourceItem);
            }
            else
            {
                GameObject.Destroy(audioSourceItem.audioSource.gameObject);
            }
            if (audioSourceItem.playEndCallback != null)
            {
                audioSourceItem.playEndCallback();
                audioSourceItem.playEndCallback = null;
            }
            audioSourceItem.Reset();
        }

        static AudioClip GetOrLoadAudioClip(string path)
        {
            AudioClipItem clipItem;
            if (!audioClipItemDic.TryGetValue(path, out clipItem))
            {
                clipItem = new AudioClipItem();
                clipItem.path = path;
                audioClipItemDic.Add(path, clipItem);
            }
            if (clipItem.loadState == DownLoadState.WaitDownload)
            {
                clipItem.loadState = DownLoadState.Downloading;
                waitDownloadAudioClipQueue.Enqueue(clipItem);
            }
            clipItem.refCount++;
            clipItem.lastReleaseTimeStamp = 0;
            return clipItem.audioClip;
        }

        static void ReleaseAudioClip(string path)
        {
            AudioClipItem clipItem;
            if (!audioClipItemDic.TryGetValue(path, out clipItem))
            {
                Debug.LogErrorFormat("[WebGLWebAudio] ReleaseAudioClip Error, 释放不存在的Clip, {0}", path);
                return;
            }
            clipItem.refCount--;
            if (clipItem.refCount < 0)
            {
                Debug.LogErrorFormat("[WebGLWebAudio] ReleaseAudioClip BigBug!!!!, 引用计数小于0,  {0}  {1}", path, clipItem.refCount);
            }
            if (clipItem.refCount == 0)
            {
                clipItem.lastReleaseTimeStamp = (int)SrpEngine.Modules.SRPTime.GetFrameTime();
            }
        }

        static void UpdateDownloadAudioClip()
        {
            while (waitDownloadAudioClipQueue.Count > 0 && downloadingCount < maxDownloadingCount)
            {
                AudioClipItem clipItem = waitDownloadAudioClipQueue.Dequeue();
                WebGLWXAudioSetting.AudioCliptem audioItem;
                if (audioSettingDic.TryGetValue(clipItem.path, out audioItem))
                {
                    string fullPath = String.Empty;
                    string audioRootUrl = GetAudioRootUrl();
                    fullPath = string.Format("{0}/{1}_{2}{3}", audioRootUrl, audioItem.path, audioItem.md5, audioItem.ext);

                    bool loadFromFile = false;

                    if (UseCache)
                    {
                        string localPath = fullPath.Replace(audioRootUrl, cacheRootPath);
                        if (File.Exists(localPath) && new FileInfo(localPath).Length == audioItem.size)
                        {
                            fullPath = "file://" + localPath;
                            loadFromFile = true;
                        }
                    }
                    if (!loadFromFile)
                    {
                        (WebGLProfiles.GetProfile(WebGLProfileType.DownloadProfile) as WebGLDownloadProfile).OnDownloadStart(audioItem.path, 0, WebGLLoadUtility.LoadPriority.Critical_6_Change_7);
                    }
                    UnityWebRequest request = UnityWebRequest.Get(fullPath);
                    request.timeout = 60;
                    if (audioItem.ext == ".wav")
                    {
                        request.downloadHandler = new DownloadHandlerAudioClip(fullPath, AudioType.WAV);
                    }
                    else
                    {
                        request.downloadHandler = new DownloadHandlerAudioClip(fullPath, AudioType.UNKNOWN);
                    }

                    SrpEngine.Modules.SRPScheduler.Instance.RunCoroutine(CoroutineDownload(request, clipItem, loadFromFile));
                }
            }
        }

        static IEnumerator CoroutineDownload(UnityWebRequest request, AudioClipItem clipItem, bool loadFromFile)
        {
            downloadingCount++;
            yield return request.SendWebRequest();
            downloadingCount--;
            if (request.result != UnityWebRequest.Result.Success)
            {
                Debug.LogErrorFormat("[WebGLWebAudio] 下载音频失败 {0}", request.url);
                clipItem.retryCount++;
                request.Dispose();
                if (clipItem.retryCount <= 8)
                {
                    waitDownloadAudioClipQueue.Enqueue(clipItem);
                }
                else
                {
                    clipItem.loadState = DownLoadState.DownloadFail;
                }
                yield break;
            }
            if (!loadFromFile)
            {
                (WebGLProfiles.GetProfile(WebGLProfileType.DownloadProfile) as WebGLDownloadProfile)
                    .OnDownloadComplete(clipItem.path, (int)request.downloadedBytes);
            }
            DownloadHandlerAudioClip dHandler = request.downloadHandler as DownloadHandlerAudioClip;
            AudioClip audioClip = dHandler.audioClip;
            if (!isInitialized)
            {
                if (request.result == UnityWebRequest.Result.Success && audioClip != null)
                {
                    audioClip.UnloadAudioData();
                }
                request.Dispose();
                yield break;
            }

            int audioSize = 0;

            WebGLWXAudioSetting.AudioCliptem audioItem;
            if (audioSettingDic.TryGetValue(clipItem.path, out audioItem))
            {
                audioSize = audioItem.size;
            }

            if (request.result != UnityWebRequest.Result.Success || null == audioClip || (int)request.downloadedBytes != audioSize)
            {
                Debug.LogErrorFormat("[WebGLWebAudio] 下载音频失败 {0}，下载大小{1}/{2}, 尝试次数: {3}", request.url, request.downloadedBytes, audioSize, clipItem.retryCount);
                clipItem.retryCount++;
                request.Dispose();
                if (clipItem.retryCount <= 8)
                {
                    waitDownloadAudioClipQueue.Enqueue(clipItem);
                }
                else
                {
                    clipItem.loadState = DownLoadState.DownloadFail;
                }
                yield break;
            }
            else
            {
                if (audioClip.channels >= 2)
                {
                    Debug.LogErrorFormat("[WebGLWebAudio] 音频请改成单通道资源 {0},  {1}, 以减小下载大小和内存", clipItem.path, audioClip.channels);
                }
                clipItem.audioClip = dHandler.audioClip;
                clipItem.loadState = DownLoadState.DownLoadSucc;
                if (!loadFromFile && UseCache)
                {
                    byte[] data = request.downloadHandler.data;
                    string decodeUrl = request.url.Replace(audioRootUrl, cacheRootPath);
                    TryCacheAudioToFile(decodeUrl, data, audioSize);
                }
                totalAudioClipCount++;
                totalDownloadAudioClipCount++;
                totalDownloadAudioClipSize += audioSize;
                totalAudioClipSize += audioSize;
                request.Dispose();
            }
        }

        static void TryCacheAudioToFile(string path, byte[] data, int size)
        {
            if (!UseCache) return;

            string fileName = Path.Combine(cacheRootPath, path);
            if (File.Exists(fileName) && new FileInfo(fileName).Length == size)
            {
                return;
            }
            try
            {
                SrpEngine.FilesUtility.InsureDirectory(fileName);
                File.WriteAllBytes(path, data);
            }
            catch (Exception ex)
            {
                Debug.LogError("音频写入本地失败,path:" + path + " error:" + ex.ToString());
            }
        }
        static void UpdatePlayingList()
        {
            for (int i = logicPlayingList.Count - 1; i >= 0; i--)
            {
                AudioSourceItem item = logicPlayingList[i];
                if (item.IsPlayError() || item.IsPlayEnd())
                {
                    item.TryStopClip();
                    ReleaseAudioSourceItem(item);
                    logicPlayingList.RemoveAt(i);
                }
            }

            for (int i = 0; i < logicPlayingList.Count; i++)
            {
                AudioSourceItem item = logicPlayingList[i];
                AudioClipItem clipItem;
                if (null == item.audioSource.clip && audioClipItemDic.TryGetValue(item.path, out clipItem))
                {
                    if (clipItem.loadState == DownLoadState.DownLoadSucc)
                    {
                        item.audioSource.clip = clipItem.audioClip;
                        item.TryPlayClip();
                    }
                    else if (clipItem.loadState == DownLoadState.DownloadFail)
                    {
                        item.isError = true;
                    }
                }


            }
        }

        static void UpdateUnloadAudioClip()
        {
            if (!NeedUnloadAudioClip)
            {
                return;
            }

            int nowTimeStamp = (int)SrpEngine.Modules.SRPTime.GetFrameTime();
            foreach (var item in audioClipItemDic)
            {
                AudioClipItem clipItem = item.Value;

                if (clipItem.loadState == DownLoadState.DownloadFail)
                {
                    audioClipItemDic.Remove(item.Key);
                    break;
                }

                WebGLWXAudioSetting.AudioCliptem audioItem;
                if (clipItem.lastReleaseTimeStamp <= 0 || !audioSettingDic.TryGetValue(clipItem.path, out audioItem))
                {
                    continue;
                }
                int unloadTimeStamp = 0;
                if (audioItem.isUnloadNow)
                {
                    unloadTimeStamp = clipItem.lastReleaseTimeStamp + 5;
                }
                else if (totalAudioClipSize >= 32 * 1024 * 1024)
                {
                    unloadTimeStamp = clipItem.lastReleaseTimeStamp + 900;
                }
                if (unloadTimeStamp > 0 && nowTimeStamp >= unloadTimeStamp && clipItem.loadState == DownLoadState.DownLoadSucc && clipItem.audioClip != null)
                {
                    clipItem.audioClip.UnloadAudioData();
                    GameObject.Destroy(clipItem.audioClip);
                    audioClipItemDic.Remove(item.Key);
                    totalAudioClipCount--;
                    totalAudioClipSize -= audioItem.size;
                    break;
                }
            }

        }
        #endregion
    }

}
