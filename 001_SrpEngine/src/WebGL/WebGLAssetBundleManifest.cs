/*
 * Holds per-bundle metadata read from binary manifest tables: md5 string id, size, asset count and
 * optional dependency names. It also holds bundles packed into LZMA archives, which are registered
 * through AddLzma. TryGetInfo prefers a valid LZMA entry over the standalone bundle entry. While
 * reading, the largest sizes found are passed to WebGLSharedBuffers.SetBufferSize so the shared
 * buffers can be sized up front. Names and md5 values are StringPool ids, so StringPool must be
 * loaded first.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using Object = UnityEngine.Object;
using System;

namespace SrpEngine.WebGL
{
public class WebGLAssetBundleManifest
{
	public struct AssetBundleItem
	{
		public int md5StrId;
		public int size;
		public int assetCount;
	}

	public struct LuaAssetBundleItem
    {
		public string name;
		public string md5;
		public int size;
		public int assetCount;
		public int decompressSize;
    }

	public static Dictionary<string, AssetBundleItem> abMd5Dic = new Dictionary<string, AssetBundleItem>();
	static Dictionary<string, WebGLLzmaBundles.LzmaItem> abLzmaDic = new Dictionary<string, WebGLLzmaBundles.LzmaItem>();
	static Dictionary<string, List<string>> abDepDic = new Dictionary<string, List<string>>();
	public static List<LuaAssetBundleItem> luaAbList = new List<LuaAssetBundleItem>();

	/// <summary>
	/// The same empty list is returned for every bundle without dependencies, so callers must not
	/// add to it.
	/// </summary>
	static List<string> emptyDepList = new List<string>(0);

	public static void Clear()
    {
		abMd5Dic.Clear();
		abDepDic.Clear();
		abLzmaDic.Clear();
	}

	/// <summary>
	/// After a leading int32, each record holds five int32 values (name id, md5 id, length, asset
	/// count, dependency count), followed by one int16 length plus name bytes for each dependency.
	/// Only abMd5Dic is reset here; the dependency and LZMA maps are reset by Clear.
	/// </summary>
	public static void ReadDataInBuffer(byte[] buffer, int offset, int size)
	{
		int start = offset;
		int end = offset + size;
		int maxABSize = System.BitConverter.ToInt32(buffer, start);
		bool isDebugMode = SystemInfos.GetIsDebugMode();
		start += 4;
		int curSize = 0;
		int ignorSize = 3145728;

		abMd5Dic.Clear();
		while (start < end)
		{
			int nameId = System.BitConverter.ToInt32(buffer, start);
			start += 4;
			string name =StringPool.GetString(nameId);
			int md5StrId = System.BitConverter.ToInt32(buffer, start);
			start += 4;
			int length = System.BitConverter.ToInt32(buffer, start);
			start += 4;
			int assetCount = System.BitConverter.ToInt32(buffer, start);
			start += 4;
			int depSize = System.BitConverter.ToInt32(buffer, start);
			start += 4;
			if (depSize > 0)
			{
				Debug.LogErrorFormat("[WebGLAssetBundleManifest] ReadDataInBuffer，不要使用任何依赖！！，将导致加载性能和内存压力。 {0}, {1}", name, depSize);
				List<string> depList =new List<string>(depSize);
				for (int i = 0; i < depSize; i++)
				{
					short depLength = System.BitConverter.ToInt16(buffer, start);
					start += 2;
					string depName = Encoding.Default.GetString(buffer, start, depLength);
					start += depLength;
					depList.Add(depName);
				}
				abDepDic.Add(name, depList);
			}

			// In debug mode a repeated bundle name is logged and skipped; otherwise Dictionary.Add
			// throws on it.
			if (isDebugMode)
            {
				if (abMd5Dic.ContainsKey(name))
				{
					WebGLLogs.LogError(WebGLLogType.Error_One, string.Format("[WebGLAssetBundleManifest]重复的AssetBundle名字,请检查打包日志 : {0}, {1}", name, md5StrId));
					continue;
				}
			}
			

			AssetBundleItem assetItem;
			assetItem.md5StrId = md5StrId;
			assetItem.size = length;
			assetItem.assetCount = assetCount;
			abMd5Dic.Add(name, assetItem);
			
			// curSize ends up as the largest bundle length below ignorSize, so bundles of
			// ignorSize or more do not affect the AssetBundle buffer size.
			if (length < ignorSize && length > curSize)
            {
				curSize = length;
            }
		}

		WebGLSharedBuffers.SetBufferSize(WebGLSharedBuffers.BufferSizeType.AssetBundle, curSize);
	}

	/// <summary>
	/// The leading count only sets the list's capacity; the loop runs until end and reads five
	/// int32 values per record, 20 bytes each. luaAbList is replaced rather than cleared.
	/// </summary>
	public static void ReadLuaDataInBuffer(byte[] buffer, int offset, int size)
	{
		int start = offset;
		int end = offset + size;
		int count = System.BitConverter.ToInt32(buffer, start);
		int compressSize = 0;
		int decompressSize = 0;
		luaAbList = new List<LuaAssetBundleItem>(count);
		start += 4;

		while (start < end)
		{
			int nameId = System.BitConverter.ToInt32(buffer, start);
			start += 4;
			string name = StringPool.GetString(nameId);
			int md5StrId = System.BitConverter.ToInt32(buffer, start);
			start += 4;
			string md5 = StringPool.GetString(md5StrId);
			int length = System.BitConverter.ToInt32(buffer, start);
			start += 4;
			int assetCount = System.BitConverter.ToInt32(buffer, start);
			start += 4;
			int decompress = System.BitConverter.ToInt32(buffer, start);
			start += 4;

			LuaAssetBundleItem assetItem = new LuaAssetBundleItem();
			assetItem.name = name;
			assetItem.md5 = md5;
			assetItem.size = length;
			assetItem.assetCount = assetCount;
            assetItem.decompressSize = decompress;
            luaAbList.Add(assetItem);

			compressSize = length > compressSize ? length : compressSize;
			decompressSize = decompress > decompressSize ? decompress : decompressSize;
		}
		WebGLSharedBuffers.SetBufferSize(WebGLSharedBuffers.BufferSizeType.CompressBr, compressSize);
		WebGLSharedBuffers.SetBufferSize(WebGLSharedBuffers.BufferSizeType.LuaDecompressBr, decompressSize);
	}
	public static void AddLzma(WebGLLzmaBundles.LzmaItem lzmaItem)
    {
		foreach (var abName in lzmaItem.abNameList)
		{
			// TryAdd keeps the first archive registered for a bundle, so later archives that list
			// the same bundle are ignored for it.
			abLzmaDic.TryAdd(abName, lzmaItem);
		}
	}
	public static bool IsExists(string abName)
	{
		return abMd5Dic.ContainsKey(abName);
	}

	public static int GetABAssetCount(string abName)
    {
		if (!abMd5Dic.TryGetValue(abName, out var assetItem))
		{
			return 0;
		}

		return assetItem.assetCount;
	}

	public static int TryGetABSize(string abName)
    {
		if (abMd5Dic.TryGetValue(abName, out var assetItem))
		{
			return assetItem.size;
		}

		return 0;
	}


	public static bool IsInLzma(string abName)
	{
		return abLzmaDic.ContainsKey(abName);
	}
	/// <summary>
	/// An LZMA entry marked not valid falls through to the standalone entry, and lzmaName is empty
	/// whenever the standalone data is used.
	/// </summary>
	public static bool TryGetInfo(string abName, out string md5, out int size, out string lzmaName)
	{
		//先从压缩包搜索
		if (abLzmaDic.TryGetValue(abName, out var lzmaItem) && lzmaItem.valid)
		{
			md5 = lzmaItem.md5;
			size = lzmaItem.size;
			lzmaName = lzmaItem.lzmaName;
			return true;
		}

		//再从单包搜索
		if (abMd5Dic.TryGetValue(abName, out var assetItem))
		{
			md5 = StringPool.GetString(assetItem.md5StrId);
			size = assetItem.size;
			lzmaName = string.Empty;
			return true;
		}

		md5 = string.Empty;
		size = 0;
		lzmaName = string.Empty;
		return false;
	}

	public static List<string> GetABDepList(string abName)
	{
		if (abDepDic.TryGetValue(abName, out var depList))
		{
			return depList;
		}
		return emptyDepList;
	}

}
}
