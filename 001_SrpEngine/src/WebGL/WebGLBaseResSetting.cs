/*
 * Serves as an editable asset that WebGLBaseRes.Initialize reads: each name list fills one policy
 * table or the cached-bundle set. The preload list is handed over by reference, so later edits to
 * it are seen when the queue is parsed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SrpEngine.WebGL
{
	public class WebGLBaseResSetting : ScriptableObject
	{
		[Tooltip("常驻在游戏中，不释放")]
		public List<string> cacheAbNames = new List<string>();

		[Tooltip("只在内存警告时可释放。 AB名（策略影响AB里所有文件），文件名（需小写+后缀）")]
		public List<string> unloadInMemWarmNames = new List<string>();

		[Tooltip("只在内存危险时可释放。 AB名（策略影响AB里所有文件），文件名（需小写+后缀）")]
		public List<string> unloadInMemDangerousNames = new List<string>();

		[Tooltip("常驻在内存中，AB名（策略影响AB里所有文件），文件名（需小写+后缀）")]
		public List<string> notUnloadNames = new List<string>();


		[Tooltip("只在内存警告时可释放。 AB名（策略影响AB里所有文件），文件名（需小写+后缀）")]
		public List<string> destoryInMemWarmNames = new List<string>();

		[Tooltip("只在内存危险时可释放。 AB名（策略影响AB里所有文件），文件名（需小写+后缀）")]
		public List<string> destoryInMemDangerousNames = new List<string>();

		[Tooltip("常驻在内存中， AB名（策略影响AB里所有文件），文件名（需小写+后缀）")]
		public List<string> notDestoryNames = new List<string>();

		/// <summary>
		/// An entry with any other number of commas is ignored.
		/// </summary>
		[Tooltip("角色出生在游戏场景时下载的资源。 格式为: 职业_性别,BundleName,SceneName。 如果与职业性别无关使用直接BundleName,SceneName")]
		public List<string> enterBornScenePreloadAsset = new List<string>();
	}
}
