/*
 * Stores audio data as a ScriptableObject. It holds mixer channels, each with a name and volume,
 * and per-clip entries with a path, hash, extension, size, length and alternate lower-quality
 * paths. No logic here acts on them.
 */
using System.Collections.Generic;
using UnityEngine;

public class WebGLWXAudioSetting : ScriptableObject 
{
    /// <summary>在AC下的所有声道</summary> 
    public List<Mixer> mixerList = new List<Mixer>();

    /// <summary>游戏中使用的所有声音列表</summary> 
    public List<AudioCliptem> audioList = new List<AudioCliptem>();

    /// <summary>
    /// Serializable so that Unity saves the list entries with the asset.
    /// </summary>
    [System.Serializable]
    public struct AudioCliptem
    {
        public string path;
        public string md5;           //生成的AssetBundle名包含了MD5，
        public string ext;
        public int size;            //AssetBundle大小
        public float length;         //文件音频时长，用于生存时间，及可否解压完成后无损加载判断

        public bool isUnloadNow;     //true 解压完成，立即卸载临时丸子
        public string lowQualityPath;    //如果文件过大，发布时将地址指向一个低质量音频

        public string minQualityPath;    //提供最低质量音乐（每声道，非剪辑）
        public string mixerGroup;           //剪辑指定的声道，只能是一个声道，空或者无效
    }

    [System.Serializable]
    public struct Mixer
    {
        /// <summary>声道名称</summary>
        public string name;

        public float volume;
    }





}
