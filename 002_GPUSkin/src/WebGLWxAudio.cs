/*
 * Static manager for clip playback on the WeChat audio backend. SetAudioSetting loads per-path
 * settings (length, size, mixer group, low-quality path), and every play call depends on them.
 * PlayBgm and PlayAudioClip resolve the quality path and skip paths that have failed. They then
 * take a ClipItem from the per-path idle pool, or from the object pool, in which case the item is
 * queued in waitCreateClipQueue. Update must run every frame. OnGameStop resets all state and
 * counters.
 */
using LuaInterface;
using SrpEngine.Modules;
using SrpEngine.WebGL;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using System.Linq;

public class WebGLWXAudio
{
    [NoToLua]
    public static int totalAudioClipCount = 0;

    [NoToLua]
    public static int totalAudioClipSize = 0;

    [NoToLua]
    public static int totalBadErrorAudioClipCount = 0;

    /// <summary>
    /// Warning thresholds on totalAudioClipCount. OnCanplay raises the upper one by 100 each time
    /// the count reaches it, and ClipItem.Destroy logs and lowers the lower one by 100. OnGameStop
    /// restores 150 and -1.
    /// </summary>
    [NoToLua]
    public static int maxWarmingTotalAudioClipCount = 150;

    
    [NoToLua]
    public static int minWarmingTotalAudioClipCount = -1;

    /// <summary>
    /// Paths whose clip raised OnError; PlayBgm and PlayAudioClip refuse them until OnGameStop
    /// clears the set.
    /// </summary>
    public static HashSet<string> badErrorAudioClipSet = new HashSet<string>();

    /// <summary>
    /// Per-clip playback state. The backend reports to it through OnCanplay, OnError and OnEnded,
    /// while the manager drives Play, Stop and timeouts.
    /// </summary>
    public class ClipItem:SrpEngine.WebGL.WebGLWebAudio.IAudioHandler
    {
        [NoToLua]
        public bool isBgm;
        [NoToLua]
        public string path;
        [NoToLua]
        public int audioClipSize;
        [NoToLua]
        public float playTime;
        [NoToLua]
        public float length;
        [NoToLua]
        public int unloadTime;
        [NoToLua]
        public bool loop;
        [NoToLua]
        public bool isEnded;
        [NoToLua]
        public bool isPlaying;
        [NoToLua]
        public bool isPlayed;
        [NoToLua]
        public bool isPlayEndTimeOut;
        [NoToLua]
        public Action playEndCallback;
        [NoToLua]
        public bool hasReqDownload = false;

        [NoToLua]
        public Action playStartCallback;

        [NoToLua]
        public float volume = 1f;

        [NoToLua]
        public void Destroy()
        {
            // Only clips that reached OnCanplay were counted, so only those are subtracted.
            if (this.isPlayed)
            {
                totalAudioClipCount--;
                totalAudioClipSize -= audioClipSize;
            }
            // Example: the count falls to -1 while the threshold is -1, so the error is logged and
            // the threshold moves to -101.
            if (totalAudioClipCount <= minWarmingTotalAudioClipCount)
            {
                minWarmingTotalAudioClipCount -= 100;
                WebGLLogs.LogError(WebGLLogType.UnCatch, $"[WebGLWxAudio] 音频数量异常，小于0，可能微信又出Bug！{totalAudioClipCount}");
            }
            // Resets flags and callbacks so the item can be handed out again from a pool.
            this.isBgm = false;
            this.path = string.Empty;
            this.playTime = 0f;
            this.length = 0f;
            this.unloadTime = 0;
            this.loop = false;
            this.isEnded = false;
            this.isPlaying = false;
            this.isPlayed = false;
            this.volume = 1f;
            this.isPlayEndTimeOut = false;
            this.playEndCallback = null;
            this.playStartCallback = null;
            this.hasReqDownload = false;
        }

        [NoToLua]
        public void SetLoop(bool value) {
            if (this.loop != value) {
                this.loop = value;
            }
        }

        [NoToLua]
        public void SetVolume(float value) {
            if (this.volume != value) {
                this.volume = value;
            }
        }

        [NoToLua]
        public void Play() {
            // A repeated Play call keeps the first playTime, which the timeout check measures
            // from.
            if (isPlaying)
                return;
            isEnded = false;
            isPlaying = true;
            playTime = SRPTime.GetFrameTime();
        }

        [NoToLua]
        public void Stop() {
            if (isPlaying) {
                isPlaying = false;
            }
            // isEnded is set even when the clip was not playing, so a clip stopped before it
            // loaded is ignored by OnCanplay.
            isEnded = true;
        }

        [NoToLua]
        public void Seek(float time)
        {
        }

        [NoToLua]
        public void OnCanplay()
        {
            // Skips items that already played, are playing or were stopped, so the counters and
            // the start callback fire at most once per use.
            if (this.isPlaying || this.isPlayed)
                return;

            if (this.isEnded)
                return;

            totalAudioClipCount++;
            totalAudioClipSize += audioClipSize;
            if (totalAudioClipCount >= maxWarmingTotalAudioClipCount)
            {
                maxWarmingTotalAudioClipCount += 100;
            }
            this.isPlayed = true;
            this.Play();
            this.playStartCallback?.Invoke();
            
            // Clearing the flag makes the download profile hear about this path's completion only
            // once.
            if (this.hasReqDownload)
            {
                this.hasReqDownload = false;

                WebGLDownloadProfile profile = WebGLProfiles.GetProfile(WebGLProfileType.Download) as WebGLDownloadProfile;
                profile.OnDownloadComplete(this.path, this.audioClipSize);
            }
        }

        [NoToLua]
        public void OnError()
        {
            this.isEnded = true;
            this.isPlaying = false;
            // Recording the path blocks later play requests for it.
            totalBadErrorAudioClipCount++;            
            badErrorAudioClipSet.Add(this.path);
        }

        [NoToLua]
        public void OnEnded()
        {
            
            this.isEnded = true;
            this.isPlaying = false;
            
        }


        [NoToLua]
        public void OnPlayEndTimeOut()
        {
            this.isPlayEndTimeOut = true;
            this.Stop();
        }
    }

    private static ObjectPool<ClipItem> clipItemPool = new ObjectPool<ClipItem>(null);

    /// <summary>
    /// Items handed out by the play calls; the per-frame checks remove the ended and timed-out
    /// ones.
    /// </summary>
    private static List<ClipItem> playingList = new List<ClipItem>();

    /// <summary>
    /// Idle items per path. TryCreateClipItem reuses the last one, and TryUpdateUnloadClip destroys
    /// those whose unloadTime has passed.
    /// </summary>
    private static Dictionary<string, List<ClipItem>> audioClipPool = new Dictionary<string, List<ClipItem>>();

    private static Dictionary<string, WebGLWXAudioSetting.Mixer> audioMixerDic = new Dictionary<string, WebGLWXAudioSetting.Mixer>();

    private static Dictionary<string,WebGLWXAudioSetting.AudioCliptem> audioSettingDic = new Dictionary<string, WebGLWXAudioSetting.AudioCliptem>();

    private static Dictionary<string, string> md5PathDic = new Dictionary<string, string>();

    /// <summary>
    /// TryCreateClipItem queues new items here instead of playing them at once.
    /// </summary>
    private static Queue<ClipItem> waitCreateClipQueue=new Queue<ClipItem>();

    private static string muteBgmPath;

    private static float bgmVoulme = 1.0f;

    private static float audioClipVolume = 1.0f;

    private static bool isInitialized = false;

    /// <summary>
    /// Multiple of a clip's configured length after which a non-looping clip is forced to end.
    /// </summary>
    private static float timeOutEndTimeLengthRatio = 2.0f;

    private static HashSet<string> playEndTimeOutPathSet = new HashSet<string>();

    public static void Initialize()
    {
        // PlayAudioClip returns null until this is called; PlayBgm does not check it.
        isInitialized = true;
    }

    public static void OnGameStop()
    {
        isInitialized = false;
        maxWarmingTotalAudioClipCount = 150;
        minWarmingTotalAudioClipCount = -1;
        {
            // Playing items are stopped and reset before the lists are cleared. Destroy also
            // lowers the counters, which are set to zero below anyway.
            IEnumerator<ClipItem> it = playingList.GetEnumerator();
            while (it.MoveNext())
            {
                var c = it.Current;
                c.Stop();
                c.Destroy();
            }
        }
        playingList.Clear();

        foreach (var kv in audioClipPool)
        {
            var clipList = kv.Value;
            IEnumerator<ClipItem> it = clipList.GetEnumerator();
            while (it.MoveNext())
            {
                ClipItem item = it.Current;
                item.Destroy();
            }
        }
        audioClipPool.Clear();
        badErrorAudioClipSet.Clear();
        muteBgmPath = string.Empty;
        audioMixerDic.Clear();
        audioSettingDic.Clear();
        waitCreateClipQueue.Clear();
        totalAudioClipCount = 0;
        totalAudioClipSize = 0;
        totalBadErrorAudioClipCount = 0;
        playEndTimeOutPathSet.Clear();
        logList.Clear();
        nextWriteLogTime = 0f;
    }

    public static void SetAudioSetting(WebGLWXAudioSetting setting)
    {
        // Both tables are cleared and refilled. Dictionary.Add throws on a duplicate clip path or
        // mixer name, which leaves a table partly filled.
        audioSettingDic.Clear();
        foreach (WebGLWXAudioSetting.AudioCliptem audio in setting.audioList)
        {
            audioSettingDic.Add(audio.path,audio);
        }
        audioMixerDic.Clear();
        foreach (WebGLWXAudioSetting.Mixer mixer in setting.mixerList)
        {
            audioMixerDic.Add(mixer.name, mixer);
        }
    }

    public static void SetTimeoutEndTimeLengthRatio(float value)
    {
        timeOutEndTimeLengthRatio = value;
    }

    /// <summary>
    /// An entry with a lowQualityPath redirects to that path; otherwise the requested path is
    /// returned unchanged.
    /// </summary>
    static string GetAudioQualityPath(string path)
    {
        WebGLWXAudioSetting.AudioCliptem audioCliptem;
        if (audioSettingDic.TryGetValue(path, out audioCliptem))
        {
            if (!string.IsNullOrEmpty(audioCliptem.lowQualityPath))
            {
                return audioCliptem.lowQualityPath;
            }
        }
        return path;
    }

    /// <summary>
    /// The mixer group volume is an offset added to the channel volume. Example: bgm at 0.8 with a
    /// mixer of -0.3 gives 0.5; a mixer of -1.0 gives max(0, -0.2) = 0; a mixer of +0.5 gives 1.3.
    /// </summary>
    static float GetMixVolume(string path,bool isBgm)
    {
        float mixerVolume = isBgm ? bgmVoulme : audioClipVolume;
        float volume = mixerVolume;
        WebGLWXAudioSetting.AudioCliptem audioCliptem;
        if (!audioSettingDic.TryGetValue(path, out audioCliptem))
        {
            volume=mixerVolume;
        }
        else
        {
            WebGLWXAudioSetting.Mixer mixer;
            if (!audioMixerDic.TryGetValue(audioCliptem.mixerGroup, out mixer))
            {
                volume = mixerVolume;
            }
            else
            {
                volume = Mathf.Max(0.0f, mixerVolume + mixer.volume);
            }
        }
        // Values above 1 are clamped only on Windows WeChat; elsewhere 1.3 stays 1.3.
        if(volume > 1.0f)
        {
            if (WebGLDevice.IsWindowsWx())
            {
                volume = 1.0f;
            }
        }
        return volume;
    }

    static float GetAudioLength(string path)
    {
        WebGLWXAudioSetting.AudioCliptem audioCliptem;
        if (audioSettingDic.TryGetValue(path, out audioCliptem))
        {
            return audioCliptem.length;
        }
        else
        {
            // A length of 0 turns off the timeout check for the clip.
            return 0.0f;
        }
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
        // Only items on the channel whose volume changed are re-mixed.
        for (int i = playingList.Count - 1; i >= 0; i--) {
            ClipItem clipItem = playingList[i];
            if (clipItem.isBgm == isBgm)
            {
                clipItem.SetVolume(GetMixVolume(clipItem.path, isBgm));
            }
        }

        // A bgm held back while muted starts as soon as the bgm volume rises above 0.
        if (!string.IsNullOrEmpty(muteBgmPath))
        {
            if (bgmVoulme > 0.0f)
            {
                PlayBgm(muteBgmPath);
            }
        }
    }
	
	/// <summary>
	/// 必须每帧调用
	/// </summary>
    public static void Update()
    {
		// Order within each frame: queued creation, then removal of ended and timed-out items,
		// then unloading of idle pooled items.
		UpdateCreateAudioClip();
        TryUpdateAudioClipEnd();
        TryUpdateUnloadClip();        
    }

    public static void PlayBgmInId(int pathId) {
        PlayBgm(StringPool.IdToLuaString(pathId));
    }

    
    /// <summary>
    /// 重复调用会重新播放
    /// </summary>
    /// <param name="path"></param>
    public static void PlayBgm(string path)
    {
        // Stopping first keeps at most one bgm in playingList, so a repeated call restarts it.
        StopBgm();
        path = GetAudioQualityPath(path);
        // At zero volume the path is stored instead of played, so SetVolume can start it later.
        if (bgmVoulme <= 0.0f)
        {
            muteBgmPath = path;
            return;
        }
        if (badErrorAudioClipSet.Contains(path))
        {
            return;
        }
        muteBgmPath = string.Empty;
        // Bgm always loops and gets length 0, so the timeout check never applies to it.
        ClipItem clipItem= TryCreateClipItem(path, true, true, 0);
        if (clipItem != null)
        {
            playingList.Add(clipItem);
        }
    }

    public static void StopBgm()
    {
        // Iterating backward keeps indices valid across RemoveAt.
        for (int i = playingList.Count - 1; i >= 0; i--) {
            ClipItem clipItem = playingList[i];
            if (clipItem.isBgm)
            {
                playingList.RemoveAt(i);
                clipItem.Stop();
                Release(clipItem);
            }
        }
    }

    public static ClipItem PlayAudioClipInId(int pathId, bool isLoop,Action playEndCallback,Action playStartCallback=null) {
        return PlayAudioClip(StringPool.IdToLuaString(pathId), isLoop, playEndCallback,playStartCallback);
    }

    public static ClipItem PlayAudioClip(string path, bool isLoop,Action playEndCallback,Action playStartCallback = null)
    {
        if (!isInitialized)
            return null;

        // At zero volume effects are dropped outright; unlike bgm, nothing is kept for later.
        if (audioClipVolume <= 0.0f)
            return  null;

        if (badErrorAudioClipSet.Contains(GetAudioQualityPath(path)))
        {
            return null;
        }
        // The length is read from the entry of the requested path before that path is swapped for
        // the low-quality one.
        float length = GetAudioLength(path);
        path = GetAudioQualityPath(path);
        // TryCreateClipItem also needs a settings entry for the resolved path itself; without one
        // it logs and returns null.
        ClipItem clipItem = TryCreateClipItem(path, false, isLoop,length);
        if (clipItem != null)
        {
            clipItem.playEndCallback = playEndCallback;
            clipItem.playStartCallback = playStartCallback;
            playingList.Add(clipItem);
        }
        return clipItem;
    }

    public static void StopAudioClip(ClipItem item)
    {

        // Matching is by reference, so a null or unknown item changes nothing.
        for (int i = playingList.Count - 1; i >= 0; i--) {
            ClipItem clipItem = playingList[i];
            if (clipItem == item)
            {
                clipItem.Stop();
                Release(clipItem);
                playingList.RemoveAt(i);
            }
        }
    }

    private static ClipItem TryCreateClipItem(string path,bool isBgm, bool isLoop,float length)
    {
        ClipItem clipItem=null;
        WebGLWXAudioSetting.AudioCliptem audiocliptem;
        if (!audioSettingDic.TryGetValue(path, out audiocliptem))
        {
            Debug.LogErrorFormat("[TryCreateClipItem] Error! 找不到音频配置 {0}", path);
            return null;
        }
        List<ClipItem> clipList;
        // A reused idle item keeps its earlier length and size and starts at once, whereas a new
        // item is only queued.
        if (audioClipPool.TryGetValue(path, out clipList) && clipList.Count > 0)
        {
            clipItem = clipList[clipList.Count - 1];
            clipList.RemoveAt(clipList.Count - 1);
            clipItem.isBgm = isBgm;
            clipItem.SetLoop(isLoop);
            clipItem.SetVolume(GetMixVolume(clipItem.path, clipItem.isBgm));
            clipItem.Play();
        }
        else
        {
            clipItem = clipItemPool.Get();
            clipItem.path = path;
            clipItem.loop = isLoop;
            clipItem.isBgm = isBgm;
            clipItem.volume = GetMixVolume(clipItem.path, clipItem.isBgm);
            clipItem.length = length;
            clipItem.audioClipSize = audiocliptem.size;
            waitCreateClipQueue.Enqueue(clipItem);
        }
        return clipItem;
    }

    static void UpdateCreateAudioClip()
    {
        
    }

    private static void Release(ClipItem clipItem)
    {
    }

    private static void TryUpdateAudioClipEnd()
    {
        float nowTime = SRPTime.GetFrameTime();

        for (int i = playingList.Count - 1; i >= 0; i--)
        {
            ClipItem clipItem = playingList[i];
            if (clipItem.isEnded && !clipItem.loop)
            {
                playingList.RemoveAt(i);
                Release(clipItem);
            }
            else if(!clipItem.loop&& clipItem.length > 0 && clipItem.playTime > 0)
            {
                // A timeout needs both limits. With a ratio of 2, a 4 s clip is cut at 8 s and a 1
                // s clip at 3 s rather than 2 s.
                if(nowTime-clipItem.playTime >= clipItem.length* timeOutEndTimeLengthRatio && nowTime - clipItem.playTime >= 3.0f)
                {
                    // Timed-out paths stay recorded until OnGameStop.
                    if (!playEndTimeOutPathSet.Contains(clipItem.path))
                    {
                        playEndTimeOutPathSet.Add(clipItem.path);
                    }
                    clipItem.OnPlayEndTimeOut();
                    playingList.RemoveAt(i);
                    Release(clipItem);
                }
            }
        }
    }
    
    static void TryUpdateUnloadClip()
    {
        if (audioClipPool.Count <= 0)
        {
            return;
        }
        // Truncated to whole seconds so it can be compared with the integer unloadTime.
        int nowTime = (int)SRPTime.GetFrameTime();
        IEnumerator<KeyValuePair<string, List<ClipItem>>> it = audioClipPool.GetEnumerator();
        while (it.MoveNext())
        {
            List<ClipItem> clipList = it.Current.Value;
            for (int i = clipList.Count - 1; i >= 0; i--) {
                ClipItem clipItem = clipList[i];
                if (nowTime >= clipItem.unloadTime)
                {
                    clipItem.Destroy();
                    clipList.RemoveAt(i);
                    // Items that were reset go back to clipItemPool for TryCreateClipItem to hand
                    // out.
                    clipItemPool.Release(clipItem);
                }
            }
            if (clipList.Count <= 0)
            {
                audioClipPool.Remove(it.Current.Key);
                // Returning right after Remove is needed, because MoveNext on a modified
                // Dictionary throws; other emptied lists are removed on later frames.
                return;
            }
        }
    }

    static List<string> logList = new List<string>();
    static float nextWriteLogTime = 0;
    /// <summary>
    /// Buffers one line with the real time since startup and the current clip count.
    /// </summary>
    static void DebugLog(string log)
    {
        string text = string.Format("【{0}】{1}个，{2}", Time.realtimeSinceStartup, totalAudioClipCount,log);
        logList.Add(text);
    }

    static void UpdateWriteLog()
    {
        if (logList.Count > 0)
        {
            if (SRPTime.GetFrameTime() >= nextWriteLogTime)
            {
                // Writes at most once per second, saving the whole buffered list each time.
                nextWriteLogTime = SRPTime.GetFrameTime() + 1.0f;
                var sb = new StringBuilder();
                foreach (var item in logList)
                {
                    sb.Append(item);
                    sb.Append("\n");
                }
                SrpEngine.WebGL.WebGLLoadUtility.iWebglLoad.SaveFile("wxaudio_log.txt", sb.ToString());
            }
        }
    }

}
