/*
 * Holds serialized animator and avatar pairs. ApplyAvatars assigns each avatar to its animator and
 * counts a reference in AvatarAttachs, and ReleaseAvatars gives those references back, so the two
 * calls are meant to be paired.
 */
using SrpEngine.Modules;
using UnityEngine;

namespace SrpEngine.WebGL
{
    public class AvatarAttach : MonoBehaviour
    {
        public enum LoadState
        {
            None,
            Loading,
            Loaded,
            UnNeedLoad,
        }

        [System.Serializable]
        public class AvatarItem
        {
            public Animator animator;
            public Avatar avatar;
        }

        public AvatarItem[] avatars = new AvatarItem[0];

        public void ApplyAvatars()
        {
            for (int i = 0; i < avatars.Length; i++)
            {
                var avatar = avatars[i];
                if (null != avatar.animator)
                {
                    avatar.animator.avatar = avatar.avatar;
                }
                // The reference is counted even when the animator is null, matching
                // ReleaseAvatars, which releases every entry.
                AvatarAttachs.OnGetAvatar(avatar.avatar);
            }
        }

        public void ReleaseAvatars()
        {
            for (int i = 0; i < avatars.Length; i++)
            {
                AvatarAttachs.ReleaseAvatar(avatars[i].avatar);
            }
        }
    }
}
