/*
 * A serialized lens flare description: one flare texture, fade options tied to scale and to alpha,
 * a list of sprite blocks and a texture model.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SrpEngine
{
    [System.Serializable]
    [CreateAssetMenu(menuName = "SrpEngine/LensFlareAsset")]
    public class LensFlareAsset : ScriptableObject
    {
        [SerializeField]
        public Texture2D flareSprite;
        [SerializeField]
        public bool fadeWithScale;
        [SerializeField]
        public bool fadeWithAlpha;
        [SerializeField]
        public List<SpriteData> spriteBlocks;

        [SerializeField]
        public FlareTexModel flareTexModel;
    }
}
