/*
 * Gives each graphic a copy of its base material with the ENABLE_UI_CLIP keyword on, leaving the
 * original unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Nirvana
{
    public sealed class UIClipModifier : MonoBehaviour, IMaterialModifier
    {
        public Material GetModifiedMaterial(Material baseMaterial)
        {
            Material mat = new Material(baseMaterial);
            mat.EnableKeyword("ENABLE_UI_CLIP");
            return mat;
        }
    }
}
