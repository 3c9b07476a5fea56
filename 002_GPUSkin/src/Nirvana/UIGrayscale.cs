/*
 * Greys out the graphic on this object by GrayScale (0 = full colour, 255 = fully grey). The
 * graphic renders with a copy of its material that carries the amount in _GrayScale and, when it
 * is above zero, the UI_GRAYSCALE keyword. The copy is made again only when the base material
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Nirvana
{
    [RequireComponent(typeof(Graphic))]
    public sealed class UIGrayscale : MonoBehaviour, IMaterialModifier
    {
        [SerializeField] [Range(0, 255)] private int grayScale;

        public int GrayScale
        {
            get { return grayScale; }
            set
            {
                value = Mathf.Clamp(value, 0, 255);
                if (grayScale == value) return;
                grayScale = value;
                var graphic = GetComponent<Graphic>();
                if (graphic != null) graphic.SetMaterialDirty();
            }
        }

        private Material baseMat;
        private Material mat;

        public Material GetModifiedMaterial(Material baseMaterial)
        {
            if (grayScale <= 0) return baseMaterial;
            if (mat == null || baseMat != baseMaterial)
            {
                if (mat != null) Destroy(mat);
                baseMat = baseMaterial;
                mat = new Material(baseMaterial);
            }
            mat.SetFloat("_GrayScale", grayScale / 255f);
            mat.EnableKeyword("UI_GRAYSCALE");
            return mat;
        }

        private void OnDestroy()
        {
            if (mat != null) Destroy(mat);
        }
    }
}
