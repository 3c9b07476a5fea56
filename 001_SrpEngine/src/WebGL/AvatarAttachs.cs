/*
 * Counts references per Avatar across all callers and unloads the avatar through
 * Resources.UnloadAsset once its count drops to zero; OnGameStop forgets every count without
 * unloading anything.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SrpEngine.WebGL
{
    public class AvatarAttachs
    {
        static Dictionary<Avatar, int> avatarRefCountDic = new Dictionary<Avatar, int>();

        public static void OnGameStop()
        {
            avatarRefCountDic.Clear();
        }
        public static void OnGetAvatar(Avatar avatar)
        {
            if (null == avatar)
                return;
            if (!avatarRefCountDic.ContainsKey(avatar))
            {
                avatarRefCountDic.Add(avatar, 0);
            }

            avatarRefCountDic[avatar]++;
        }

        public static void ReleaseAvatar(Avatar avatar)
        {
            if (null == avatar)
                return;
            if (!avatarRefCountDic.ContainsKey(avatar))
            {
                WebGLLogs.LogError(WebGLLogType.Error_One, string.Format("[AvatarAttachs] ReleaseAvatar Error, BigBug!!!! avatar不存在0, {0}", avatar.name), "");
                return;
            }

            avatarRefCountDic[avatar]--;
            // Example: two OnGetAvatar calls give 2. The first release leaves 1; the second
            // reaches 0, unloads the avatar and removes its entry, so a further release of it only
            // logs.
            if (avatarRefCountDic[avatar] <= 0)
            {
                Resources.UnloadAsset(avatar);
                avatarRefCountDic.Remove(avatar);
            }
        }

    }
}
