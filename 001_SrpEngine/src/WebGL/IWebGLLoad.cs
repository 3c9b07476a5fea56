/*
 * Contract for platform services in browser builds. It provides the main role level and the
 * InWxCache methods, which are keyed by bundle name and md5 or by path and hold bundles, bytes and
 * decompressed data. It also covers saving, uploading and downloading files with callbacks taking
 * a bool and a string, plus report title and device info strings.
 */
using System;
using UnityEngine;

namespace SrpEngine.WebGL
{
    public interface IWebGLLoad
    {
        int GetMainRoleLevel();
        

        bool IsExistABInWxCache(string abName, string md5);
        bool IsExistLzmaDecompressInWxCache(string path, out int fileSize);
        AssetBundle TryLoadABInWxCache(string abName, string md5, string extension, bool isLua, int size);
        /// <summary>
        /// Both TryLoad methods that take a SharedBuffer fill it and return an int.
        /// </summary>
        int TryLoadBytesInWxCache(string path, WebGLSharedBuffers.SharedBuffer buffer);
        int TryLoadLzmaDecompressInWxCache(string path, WebGLSharedBuffers.SharedBuffer buffer);
        void WriteDecompressLzmaBytesInWxCache(string abName, string md5, WebGLSharedBuffers.SharedBuffer buffer);

        void WriteTextInWxCache(string textName, string content);

        void SaveFile(string fileName, string content);

        void UploadFile(string fileName, string content, string mimeType, Action<bool, string> callback);

        void DownLoadFile(string fileName,Action<bool, string> callback);
        
        string GetReportTitle();
        
        string GetDeviceInfo();
    }
}
