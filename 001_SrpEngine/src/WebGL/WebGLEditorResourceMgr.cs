/*
 * Returns fixed results that ignore every argument: no asset is reported as existing, and both
 * loaders return null.
 */
using UnityEngine;
using Object = UnityEngine.Object;

namespace SrpEngine.WebGL
{
	public static class WebGLEditorResourceMgr
	{
		public static bool IsExistsAsset(string bundleName, string assetName)
		{
			return false;
		}

		public static GameObject LoadGameObject(string bundleName, string assetName)
		{
			return null;
		}

		public static Object LoadObject(string bundleName, string assetName, System.Type type, bool isLog = true)
		{
			return null;
		}
	}
}
