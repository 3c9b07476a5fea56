/*
 * Serializable settings structs and a layer-mask enum for pipeline assets. They cover sprite draw
 * data, patch debug switches, and patch mesh LOD thresholds chosen by camera distance and height
 * difference.
 */
using UnityEngine;

namespace SrpEngine
{
    [System.Serializable]
    public struct SpriteData
    {
        public bool useLightColor;
        public bool useRotation;
        public int index;
        public Rect block;
        public float scale;
        [Range(-1.5f, 1.0f)]
        public float offset;
        /// <summary>
        /// Shows an alpha channel and allows HDR values above 1 in the inspector.
        /// </summary>
        [ColorUsage(true, true)]
        public Color color;
    }

    [System.Serializable]
    public struct PatchAnalyze
    {
        [Tooltip("关掉所有Pacth的渲染")]
        public bool off;

        [Tooltip("是否使用Patch的烘焙信息，开启以方便调试")]
        public bool useBakeInfoInEdit;
    }

    [System.Serializable]
    public struct PatchMeshLod
    {
        /// <summary>
        /// For example, a full resolution of 64 at level 2 gives 64 &gt;&gt; 2 = 16, and the
        /// maximum level 6 gives 1.
        /// </summary>
        [Tooltip("Lod等级, 该值必须从小到大。值越小越精细，MeshResolution最终值为： FullMeshReolution >> level")]
        [Range(0, 6)]
        public int level;

        [Tooltip("与摄象机距离超过该值，将使用该等级（该值必须从小到大）")]
        public float cameraDistance;

        [Tooltip("高度差(地形复杂度）超过该值，将使用该等级（该值必须从大到小）")]
        public float height;
    }

    /// <summary>
    /// Each member is a single bit from 1 to 1024, so several layers combine into one mask with
    /// bitwise OR.
    /// </summary>
    public enum RenderingLayerMask : uint
    {
        Default = 1 << 0,
        Reflection = 1 << 1,
        ShadowCaster = 1 << 2,
        DefaultMidLod = 1 << 3,
        Distort = 1 << 4,
        DefaultLimitInPQ = 1 << 5,
        DefaultLimitInGQ = 1 << 6,
        DefaultLimitInNQ = 1 << 7,
        ShadowReceive = 1 << 8,
        UIBloom = 1 << 9,
        NoBloom = 1 << 10,
        AlwaysRendering = uint.MaxValue,
        Everything = AlwaysRendering,
        ReflectionRenderer = Reflection,
        Layer1 = Reflection,
        UI = Default,
    }
}

namespace SrpEngine.Particle
{
    public enum MoveType
    {
        TargetDistance,
        AxesGradiant = TargetDistance,
        Square,
        Curve,
    }

    public enum SpeedType
    {
        Constant,
        Curve,
    }

    public enum ParticleMeshTopologyType
    {
        Triangle,
        Quad,
    }

    public enum ParticleScaleType
    {
        TargetScale,
        AxesGradiant = TargetScale,
        Curve,
    }

    public enum ParticleRotationType
    {
        TargetEuler,
        Fixed = TargetEuler,
        Curve,
    }

    public enum ColorGradientType
    {
        life,
    }

    public enum ParticleType
    {
        Mesh,
        LoopMesh,
        Particle,
        Normal = Particle,
    }


    public enum ParticlePlayState
    {
        Stop,
        Waiting,
        Playing,
        Pause,
    }


    public enum ShapeType
    {
        Sphere,
        HemiSphere,
        Cone,
        Circle,//圆
        Edge, //边
    }

    public enum SquareMoveDir
    {
        Z,
        Y,
        X,
    }
}
