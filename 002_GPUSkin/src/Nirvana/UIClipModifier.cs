/*
 * Gives each graphic a copy of its base material with the ENABLE_UI_CLIP keyword on, leaving the
 * original unchanged. The copy is made again only when the base material changes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Nirvana
{
    public sealed class UIClipModifier : MonoBehaviour, IMaterialModifier
    {
        private Material baseMat;
        private Material mat;

        public Material GetModifiedMaterial(Material baseMaterial)
        {
            if (mat == null || baseMat != baseMaterial)
            {
                if (mat != null) Destroy(mat);
                baseMat = baseMaterial;
                mat = new Material(baseMaterial);
                mat.EnableKeyword("ENABLE_UI_CLIP");
            }
            return mat;
        }

        private void OnDestroy()
        {
            if (mat != null) Destroy(mat);
        }
    }
}
