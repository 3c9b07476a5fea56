/*
 * Maps a sprite requested from a bundle to a copy packed into one of several alias atlases, chosen
 * from the login stage, the role level and the UI type. ReadDataInBuffer builds aliasAtlasDic from
 * a binary table whose names are StringPool ids, so StringPool must be loaded first.
 * TryGetAliasName then tries the alias atlases in a fixed priority order and stops at the first
 * hit. Outside asset-bundle mode every lookup returns false. In debug or non-bundle runs a reverse
 * map is kept as well, which TryCheckAliasAtlasWarm uses to log sprites loaded from outside the
 * expected alias atlas.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SrpEngine.WebGL
{
public class WebGLAliasAtlas
{

	/// <summary>
	/// spriteDic is searched with keys of the form abName/assetName, built in
	/// InternalTryGetAliasNameInAB, and maps each key to the StringPool id of the sprite's name
	/// inside the alias atlas. checkWarmDic runs the other way, from that alias sprite name back to
	/// the original key.
	/// </summary>
	class AliasAtlasItem
    {
		public string aliasName;
		public string abName;
		public Dictionary<string, int> spriteDic;

		// 需要进行收集在当前aliasAtlasName时，提示报错
		public Dictionary<string, string> checkWarmDic;
    }

	static Dictionary<string, AliasAtlasItem> aliasAtlasDic = new Dictionary<string, AliasAtlasItem>();
	/// <summary>
	/// Cache of composed abName/assetName keys, so repeated lookups reuse one string instead of
	/// formatting a new one. It gets an entry for every distinct pair that is requested, whether or
	/// not it matches.
	/// </summary>
	static Dictionary<string, Dictionary<string, string>> atlasKeyDic = new Dictionary<string, Dictionary<string, string>>();
	static bool isUseAliasAtlasInEditor = false;
	/// <summary>
	/// Each record holds three int32 values, the alias name id, the bundle name id and the sprite
	/// count, followed by that many pairs of sprite id and alias sprite id. A record with 2 sprites
	/// therefore takes 12 + 16 = 28 bytes. Reading stops when start reaches end.
	/// </summary>
	public static void ReadDataInBuffer(byte[] buffer, int offset, int size)
	{
		int start = offset;
		int end = offset + size;
		int totalSpriteCount = 0;

		aliasAtlasDic.Clear();
		atlasKeyDic.Clear();
		bool isNeedCheckAliasAtlasWarm = IsNeedCheckAliasAtlasWarm();
		while (start < end)
		{
			int aliasNameId = System.BitConverter.ToInt32(buffer, start);
			start += 4;
			int abNameId = System.BitConverter.ToInt32(buffer, start);
			start += 4;
			int spriteCount = System.BitConverter.ToInt32(buffer, start);
			start += 4;

			Dictionary<string, int> spriteDic = new Dictionary<string, int>();
			Dictionary<string, string> checkWarmDic = new Dictionary<string, string>();
			totalSpriteCount += spriteCount;
			for (int i = 0; i < spriteCount; i++)
			{
				int spriteId = System.BitConverter.ToInt32(buffer, start);
				start += 4;
				int spriteAssetId = System.BitConverter.ToInt32(buffer, start);
				start += 4;
				// A sprite key repeated within one record makes Dictionary.Add throw, while
				// checkWarmDic.TryAdd just keeps the first mapping.
				spriteDic.Add(StringPool.GetString(spriteId), spriteAssetId);
				if(isNeedCheckAliasAtlasWarm)
                {
					checkWarmDic.TryAdd(StringPool.GetString(spriteAssetId), StringPool.GetString(spriteId));
                }
			}

			AliasAtlasItem aliasAtlasItem = new AliasAtlasItem();
			aliasAtlasItem.aliasName = StringPool.GetString(aliasNameId);
			aliasAtlasItem.abName = StringPool.GetString(abNameId);
			aliasAtlasItem.spriteDic = spriteDic;
			aliasAtlasItem.checkWarmDic = checkWarmDic;

			// For a repeated alias name the error is logged and the later record is dropped, so
			// the first record read stays in use.
			if (aliasAtlasDic.ContainsKey(aliasAtlasItem.aliasName))
            {
				Debug.LogErrorFormat("[WebGLAliasAtlas] ReadDataInBuffer：BigBug, aliasName重复 {0}, {1}, {2} ",
					aliasAtlasItem.aliasName, aliasAtlasItem.abName, spriteDic.Count);
			}
			else
            {
				aliasAtlasDic.Add(aliasAtlasItem.aliasName, aliasAtlasItem);
			}
		}
	}

	/// <summary>
	/// Priority order: the Login atlas is tried while the login step is at or before
	/// ChangeTable_Login. In the newbie window (from ChangeTable_First, role level at most
	/// aliasAtlasName_Xinshou0_MaxLevel), MainUITask and MainUI are tried only if their atlas is
	/// already loaded, then Xinshou0. After that come MainUITask and MainUI without the loaded
	/// check, then Common for uis/images/ bundles and ItemIcon for uis/icons/item_ bundles. The
	/// outputs are empty whenever the result is false.
	/// </summary>
	public static bool TryGetAliasName(string abName,string assetName, AliasAtlasType useAliasAtlasType, out string aliasAbName, out string aliasAssetName)
    {
		aliasAbName = string.Empty;
		aliasAssetName = string.Empty;
		if (string.IsNullOrEmpty(abName) || string.IsNullOrEmpty(assetName))
		{
			return false;
		}

		bool isHook = false;
		if (WebGLGameEngineEvent.loginStepAction <= EnumLoginStepAction.ChangeTable_Login)
		{
			isHook = InternalTryGetAliasName(aliasAtlasName_Login, abName, assetName, out aliasAbName, out aliasAssetName);
		}
		// For example, at level 5 after ChangeTable_First, a MainUI bundle with type None skips
		// MainUITask, tries MainUI only if that atlas is loaded, then tries Xinshou0. If all of
		// these miss, MainUI is tried again below without the loaded check.
		if (!isHook && WebGLGameEngineEvent.loginStepAction >= EnumLoginStepAction.ChangeTable_First && WebGLGameEngineEvent.roleLevel <= aliasAtlasName_Xinshou0_MaxLevel)
		{
			//先尝试几个特别的小图集
			if (!isHook && useAliasAtlasType == AliasAtlasType.MainUITask && SpriteAtlasPools.Instance.IsExistsAtlas(aliasAtlasAbName_MainUITask))
			{
				isHook = InternalTryGetAliasName(aliasAtlasName_MainUITask, abName, assetName, out aliasAbName, out aliasAssetName);
			}
			if (!isHook)
			{
				if (abName == atlasABName_MainUI || useAliasAtlasType == AliasAtlasType.MainUI)
				{
					if (SpriteAtlasPools.Instance.IsExistsAtlas(aliasAtlasAbName_MainUI))
					{
						isHook = InternalTryGetAliasName(aliasAtlasName_MainUI, abName, assetName, out aliasAbName, out aliasAssetName);
					}
				}
			}
			//没有再尝试新手大图集
			if (!isHook)
			{
				isHook = InternalTryGetAliasName(aliasAtlasName_Xinshou0, abName, assetName, out aliasAbName, out aliasAssetName);
			}
		}
		//主界面处理
		if (!isHook && useAliasAtlasType == AliasAtlasType.MainUITask)
		{
			isHook = InternalTryGetAliasName(aliasAtlasName_MainUITask, abName, assetName, out aliasAbName, out aliasAssetName);
		}
		if (!isHook)
		{
			if (abName == atlasABName_MainUI || useAliasAtlasType == AliasAtlasType.MainUI)
			{
				isHook = InternalTryGetAliasName(aliasAtlasName_MainUI, abName, assetName, out aliasAbName, out aliasAssetName);
			}
		}
		//全局图标处理
		if (!isHook && abName.StartsWith("uis/images/"))
		{
			isHook = InternalTryGetAliasName(aliasAtlasName_Common, abName, assetName, out aliasAbName, out aliasAssetName);
		}
		//物品小图标全局处理
		if (!isHook&& abName.StartsWith("uis/icons/item_"))
		{
			isHook = InternalTryGetAliasName(aliasAtlasName_ItemIcon, abName, assetName, out aliasAbName, out aliasAssetName);
		}

		return isHook;
	}

	static bool InternalTryGetAliasName(string aliasName, string abName, string assetName, out string aliasAbName, out string aliasAssetName)
	{
		//在编辑器下，请用AliasAtlasWindow.AliasAtlasFromAB接口生成数据，生成的数据基本等于真机打包出来的数据
		//不用客户端再考虑编辑期下是用AB机制还是asset机制做特殊处理
		if (SystemInfos.GetIsAssetBundle())
		{
			return InternalTryGetAliasNameInAB(aliasName, abName, assetName, out aliasAbName, out aliasAssetName);
		}
		else
		{
			return InternalTryGetAliasNameInEdtior(aliasName, abName, assetName, out aliasAbName, out aliasAssetName);
		}
	}

	static bool InternalTryGetAliasNameInEdtior(string aliasName, string abName, string assetName, out string aliasAbName, out string aliasAssetName)
	{
		aliasAbName = string.Empty;
		aliasAssetName = string.Empty;
		return false;
	}

	/// <summary>
	/// For example, bundle uis/view/mainui/images_atlas and asset btn give the key
	/// uis/view/mainui/images_atlas/btn. A hit returns the alias atlas bundle and the sprite's name
	/// inside it.
	/// </summary>
	static bool InternalTryGetAliasNameInAB(string aliasName, string abName, string assetName, out string aliasAbName, out string aliasAssetName)
	{
		if (!atlasKeyDic.TryGetValue(abName, out var curSpriteDic))
		{
			curSpriteDic = new Dictionary<string, string>();
			atlasKeyDic.Add(abName, curSpriteDic);
		}

		if (!curSpriteDic.TryGetValue(assetName, out var spriteKeyName))
		{
			spriteKeyName = string.Format("{0}/{1}", abName, assetName);
			curSpriteDic.Add(assetName, spriteKeyName);
		}

		if (aliasAtlasDic.TryGetValue(aliasName, out var aliasAtlasItem))
		{
			if (aliasAtlasItem.spriteDic.TryGetValue(spriteKeyName, out var aliasAssetId))
			{
				aliasAbName = aliasAtlasItem.abName;
				aliasAssetName = StringPool.GetString(aliasAssetId);
				return true;
			}
		}

		aliasAbName = string.Empty;
		aliasAssetName = string.Empty;
		return false;
	}

	/// <summary>
	/// The level-3 limit is used only by the warning checks in TryCheckAliasAtlasWarm, and the
	/// level-10 limit only by the newbie lookup in TryGetAliasName.
	/// </summary>
	public static int aliasAtlasName_Xinshou0_Level = 3;
	public static int aliasAtlasName_Xinshou0_MaxLevel = 10;

	public static string aliasAtlasName_Login = "Login";
	public static string aliasAtlasName_Xinshou0 = "Xinshou0";
	public static string aliasAtlasName_MainUI = "MainUI";
	public static string aliasAtlasName_MainUITask = "MainUITask";
	public static string aliasAtlasName_ItemIcon = "ItemIcon";
	public static string aliasAtlasName_Common = "Common";

	public static string aliasAtlasAbName_Login = "uis/icons/aliasatlas/login_atlas";
	public static string aliasAtlasAbName_Xinshou0 = "uis/icons/aliasatlas/xinshou0_atlas";
	public static string aliasAtlasAbName_MainUI = "uis/icons/aliasatlas/mainui_atlas";
	public static string aliasAtlasAbName_MainUITask = "uis/icons/aliasatlas/mainuitask_atlas";
	public static string aliasAtlasAbName_ItemIcon = "uis/icons/aliasatlas/itemicon_atlas";
	public static string aliasAtlasAbName_Common = "uis/icons/aliasatlas/common_atlas";

	public static string atlasABName_MainUI = "uis/view/mainui/images_atlas";

	public static string aName_SceneLoading = "uis/view/scene_load/images_atlas";

	public enum AliasAtlasType
    {
		None,
		// 主界面
		MainUI,
		// 主界面任务追踪
		MainUITask,
	}

	/// <summary>
	/// Returns false only for an asset-bundle run with debug mode off. ReadDataInBuffer also uses
	/// it to decide whether to fill checkWarmDic.
	/// </summary>
	static bool IsNeedCheckAliasAtlasWarm()
    {
		if (SystemInfos.GetIsAssetBundle() && !SystemInfos.GetIsDebugMode())
        {
			return false;
        }
		return true;
    }
	/// <summary>
	/// The first matching rule picks the message; if no rule matches, nothing is logged. If abName
	/// is an alias atlas bundle and its reverse map knows spriteName, the log reports the original
	/// bundle and sprite instead.
	/// </summary>
	public static void TryCheckAliasAtlasWarm(string abName, string spriteName, AliasAtlasType aliasAtlasType)
    {
		if (!IsNeedCheckAliasAtlasWarm())
		{
			return;
		}

		string checkAliasAtlasName = string.Empty;
		if (WebGLGameEngineEvent.loginStepAction <= EnumLoginStepAction.ChangeTable_Login && abName != aliasAtlasAbName_Login)
        {
			checkAliasAtlasName = "[WebGLAliasAtlas] 必须收集处理，将影响启动速度！！原因: 在点击开始游戏前使用未收集的登陆资源, !!";
        }
		else if (WebGLGameEngineEvent.roleLevel <= aliasAtlasName_Xinshou0_Level &&
			 WebGLGameEngineEvent.loginStepAction >= EnumLoginStepAction.ChangeTable_First 
			 && WebGLGameEngineEvent.loginStepAction < EnumLoginStepAction.ChangeTable_Second
			 && abName != WebGLAliasAtlas.aName_SceneLoading && abName != aliasAtlasAbName_Xinshou0)
		{
			checkAliasAtlasName = "[WebGLAliasAtlas] 必须收集处理，将影响启动速度！！原因: 在新手期使用了未收集的新手资源, !!";
		}
		else if (WebGLGameEngineEvent.roleLevel > aliasAtlasName_Xinshou0_Level
			&& aliasAtlasType == AliasAtlasType.MainUITask && abName != aliasAtlasAbName_MainUITask && abName != aliasAtlasAbName_Xinshou0)
		{
			checkAliasAtlasName = string.Format("[WebGLAliasAtlas] 资源漏收集影响DC:  {0}", aliasAtlasName_MainUITask);
		}
		else if (WebGLGameEngineEvent.roleLevel > aliasAtlasName_Xinshou0_Level
			&& aliasAtlasType == AliasAtlasType.MainUI && abName != aliasAtlasAbName_MainUI && abName != aliasAtlasAbName_Xinshou0)
		{
			checkAliasAtlasName = string.Format("[WebGLAliasAtlas] 资源漏收集影响DC:  {0}", aliasAtlasName_MainUI);
		}
		else if (WebGLGameEngineEvent.roleLevel > aliasAtlasName_Xinshou0_Level
			&& abName == WebGLAliasAtlas.atlasABName_MainUI && abName != aliasAtlasAbName_Xinshou0)
		{
			checkAliasAtlasName = string.Format("[WebGLAliasAtlas] 资源漏收集影响DC:  {0}", aliasAtlasName_MainUI);
		}
		if (string.IsNullOrEmpty(checkAliasAtlasName))
		{
			return;
		}

		//查找是否有对应的图集
		foreach (var data in aliasAtlasDic)
        {
			AliasAtlasItem aliasAtlasItem = data.Value;
			if (aliasAtlasItem.abName == abName)
            {
				if(aliasAtlasItem.checkWarmDic.TryGetValue(spriteName, out var curAbNameSpriteName))
                {
					// The key is split at its last slash. For example, uis/icons/item_1/icon_a
					// gives the bundle uis/icons/item_1 and the sprite icon_a, whose length is the
					// total minus the bundle length minus 1.
					int abIdx = curAbNameSpriteName.LastIndexOf("/");
					abName = curAbNameSpriteName.Substring(0, abIdx);
					spriteName = curAbNameSpriteName.Substring(abIdx+1,curAbNameSpriteName.Length- abName.Length - 1);
				}
			}
		}

		WebGLLogs.LogError(WebGLLogType.Error_One, string.Format("{0} {1} {2}", checkAliasAtlasName, abName, spriteName));
	}
}

}
