/*
 * Maps each asset guid id to its bundle and asset name ids, read from a binary buffer, and turns
 * those ids into strings through StringPool.
 */
using System;
using System.Collections.Generic;

namespace SrpEngine.WebGL
{
	public class WebGLDatabase
	{
		public struct AssetItem
		{
			public int guidStrId;
			public int bundleNameId;
			public int assetNameId;
		}

		static Dictionary<int, AssetItem> assetDic = new Dictionary<int, AssetItem>();
		static HashSet<int> errorGuidCache = new HashSet<int>();

		/// <summary>
		/// The buffer holds a 4-byte count, then 12-byte records of guid, bundle and asset ids, in
		/// machine byte order. The count only sizes the map; records are read up to offset + size,
		/// so a size of 28 yields two records. Each call replaces the map, and a repeated guid
		/// makes Add throw.
		/// </summary>
		public static void ReadDataInBuffer(byte[] buffer, int offset, int size)
		{
			int pos = offset;
			int end = offset + size;

			int count = BitConverter.ToInt32(buffer, pos);
			pos += 4;

			assetDic = new Dictionary<int, AssetItem>(count);
			while(pos < end)
			{
				int guidStrId = BitConverter.ToInt32(buffer, pos);
				pos += 4;
				int bundleNameId = BitConverter.ToInt32(buffer, pos);
				pos += 4;
				int assetNameId = BitConverter.ToInt32(buffer, pos);
				pos += 4;

				AssetItem ai = new AssetItem();
				ai.guidStrId = guidStrId;
				ai.bundleNameId = bundleNameId;
				ai.assetNameId = assetNameId;

				assetDic.Add(ai.guidStrId, ai);
			}

		}

		public static bool GuidToPath(int guidStrId, out string abName, out string assetName)
		{
			if (!assetDic.TryGetValue(guidStrId, out var ai))
			{
				abName = string.Empty;
				assetName = string.Empty;

				// Each unknown guid is logged only once.
				if(!errorGuidCache.Contains(guidStrId))
				{
					errorGuidCache.Add(guidStrId);
					UnityEngine.Debug.LogErrorFormat("[WebGLAssetDatabase] GuidToPath 失败，database找不到对应的guid, {0}, {1}", guidStrId, StringPool.GetString(guidStrId));
				}

				return false;
			}

			abName = StringPool.GetString(ai.bundleNameId);
			assetName = StringPool.GetString(ai.assetNameId);
			return true;
		}
	}
}
