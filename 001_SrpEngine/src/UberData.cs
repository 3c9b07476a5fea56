/*
 * Carries what each post pass hands to the combining pass for one camera render: the bloom texture
 * and parameters, lens-dirt settings, and lookup and distortion parameters, each group with its
 * own active flag.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine
{
    public class UberData {
        public bool bloomIsActed = false;
        public Vector4 bloomParams = Vector4.zero;
        public RenderTexture bloomTexture = null;
        public Vector4 bloomDirtScaleOffset;
        public float bloomDirtIntensity = 0.0f;
        public Texture bloomDirtTexture = null;
        public bool colorLutIsActed = false;
        public bool isUserColorLut = false;
        public Vector4 lutParams = Vector4.zero;
        public bool distortionIsActed = false;
        public DistortionMode distortionMode;
        public Vector4 distortionParams = Vector4.zero;

        /// <summary>
        /// Only the active flags and the dirt texture are reset; the other values keep their last
        /// contents until a pass writes them.
        /// </summary>
        public void Clear() {
            bloomIsActed = false;
            bloomDirtTexture = null;
            colorLutIsActed = false;
            distortionIsActed = false;
        }

        /// <summary>
        /// True when any pass has filled its group during this render.
        /// </summary>
        public bool IsActive() {
            return bloomIsActed || colorLutIsActed || distortionIsActed;
        }
    }
}
