// Stand-in for the render-pipeline core package (com.unity.render-pipelines.core): CoreUtils, ClearFlag, DepthBits,
// ProfilingSampler and the Volume framework (Volume, VolumeProfile, VolumeComponent, VolumeManager, VolumeStack,
// VolumeParameter<T> and the *Parameter classes): only the members this project calls. VolumeManager.Update fills the
// stack with each component's defaults, then lays the active volumes' overridden parameters over them by priority.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Rendering
{
    [Flags] public enum ClearFlag { None = 0, Color = 1, Depth = 2, Stencil = 4, DepthStencil = 6, ColorStencil = 5, All = 7 }
    public enum DepthBits { None = 0, Depth8 = 8, Depth16 = 16, Depth24 = 24, Depth32 = 32 }

    public partial class ProfilingSampler
    {
        public ProfilingSampler(string name) { }
    }

    public static partial class CoreUtils
    {
        public static void SetKeyword(CommandBuffer cmd, string keyword, bool state)
        {
            if (state) cmd.EnableShaderKeyword(keyword); else cmd.DisableShaderKeyword(keyword);
        }
        /// <summary>
        /// Always calls Object.Destroy, whereas Unity's CoreUtils.Destroy uses DestroyImmediate in
        /// the editor outside play mode.
        /// </summary>
        public static void Destroy(Object obj) { if (obj != null) Object.Destroy(obj); }
        public static Material CreateEngineMaterial(Shader shader)
        {
            if (shader == null) { Debug.LogError("Cannot create required material because shader is null"); return null; }
            return new Material(shader) { hideFlags = HideFlags.HideAndDontSave };
        }
        public static void ClearRenderTarget(CommandBuffer cmd, ClearFlag clearFlag, Color clearColor)
        {
            if (clearFlag != ClearFlag.None) cmd.ClearRenderTarget((clearFlag & ClearFlag.Depth) != 0, (clearFlag & ClearFlag.Color) != 0, clearColor);
        }
        public static void SetRenderTarget(CommandBuffer cmd, RenderTargetIdentifier buffer, RenderBufferLoadAction loadAction, RenderBufferStoreAction storeAction, ClearFlag clearFlag, Color clearColor)
        {
            cmd.SetRenderTarget(buffer, loadAction, storeAction);
            ClearRenderTarget(cmd, clearFlag, clearColor);
        }
        public static void SetRenderTarget(CommandBuffer cmd, RenderTargetIdentifier colorBuffer, RenderBufferLoadAction colorLoadAction, RenderBufferStoreAction colorStoreAction,
            RenderTargetIdentifier depthBuffer, RenderBufferLoadAction depthLoadAction, RenderBufferStoreAction depthStoreAction, ClearFlag clearFlag, Color clearColor)
        {
            cmd.SetRenderTarget(colorBuffer, colorLoadAction, colorStoreAction, depthBuffer, depthLoadAction, depthStoreAction);
            ClearRenderTarget(cmd, clearFlag, clearColor);
        }
        public static void SetRenderTarget(CommandBuffer cmd, RenderTargetIdentifier colorBuffer, RenderTargetIdentifier depthBuffer, ClearFlag clearFlag, Color clearColor)
        {
            cmd.SetRenderTarget(colorBuffer, depthBuffer);
            ClearRenderTarget(cmd, clearFlag, clearColor);
        }
        public static Color ConvertSRGBToActiveColorSpace(Color color) => QualitySettings.activeColorSpace == ColorSpace.Linear ? color.linear : color;
        public static Color ConvertLinearToActiveColorSpace(Color color) => QualitySettings.activeColorSpace == ColorSpace.Linear ? color : color.gamma;
        public static IEnumerable<Type> GetAllTypesDerivedFrom<T>() =>
            AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
                .Where(t => t.IsSubclassOf(typeof(T)));
    }

    public abstract partial class VolumeParameter
    {
        public bool overrideState { get; set; }
        internal abstract void Interp(VolumeParameter to, float t);
        internal abstract void SetValue(VolumeParameter from);
    }

    [Serializable]
    public partial class VolumeParameter<T> : VolumeParameter
    {
        protected T m_Value;
        public VolumeParameter() { }
        protected VolumeParameter(T value, bool overrideState) { m_Value = value; this.overrideState = overrideState; }
        public virtual T value { get => m_Value; set => m_Value = value; }
        public virtual void Interp(T from, T to, float t) => m_Value = t > 0f ? to : from;
        public void Override(T x) { overrideState = true; value = x; }
        internal override void Interp(VolumeParameter to, float t) => Interp(m_Value, ((VolumeParameter<T>)to).m_Value, t);
        internal override void SetValue(VolumeParameter from) => m_Value = ((VolumeParameter<T>)from).m_Value;
        public override string ToString() => $"{m_Value} ({overrideState})";
    }

    [Serializable] public partial class BoolParameter : VolumeParameter<bool> { public BoolParameter(bool value, bool overrideState = false) : base(value, overrideState) { } }
    [Serializable] public partial class IntParameter : VolumeParameter<int>
    {
        public IntParameter(int value, bool overrideState = false) : base(value, overrideState) { }
        public override void Interp(int from, int to, float t) => m_Value = (int)(from + (to - from) * t);
    }
    [Serializable] public partial class ClampedIntParameter : IntParameter
    {
        public int min, max;
        public ClampedIntParameter(int value, int min, int max, bool overrideState = false) : base(value, overrideState) { this.min = min; this.max = max; }
        public override int value { get => m_Value; set => m_Value = Math.Clamp(value, min, max); }
    }
    [Serializable] public partial class FloatParameter : VolumeParameter<float>
    {
        public FloatParameter(float value, bool overrideState = false) : base(value, overrideState) { }
        public override void Interp(float from, float to, float t) => m_Value = from + (to - from) * t;
    }
    [Serializable] public partial class MinFloatParameter : FloatParameter
    {
        public float min;
        public MinFloatParameter(float value, float min, bool overrideState = false) : base(value, overrideState) { this.min = min; }
        public override float value { get => m_Value; set => m_Value = Math.Max(value, min); }
    }
    [Serializable] public partial class ClampedFloatParameter : FloatParameter
    {
        public float min, max;
        public ClampedFloatParameter(float value, float min, float max, bool overrideState = false) : base(value, overrideState) { this.min = min; this.max = max; }
        public override float value { get => m_Value; set => m_Value = Math.Clamp(value, min, max); }
    }
    [Serializable] public partial class ColorParameter : VolumeParameter<Color>
    {
        public bool hdr, showAlpha = true;
        public ColorParameter(Color value, bool overrideState = false) : base(value, overrideState) { }
        public ColorParameter(Color value, bool hdr, bool showAlpha, bool hasReset, bool overrideState = false) : base(value, overrideState) { this.hdr = hdr; this.showAlpha = showAlpha; }
        public override void Interp(Color from, Color to, float t) => m_Value = Color.Lerp(from, to, t);
    }
    [Serializable] public partial class TextureParameter : VolumeParameter<Texture> { public TextureParameter(Texture value, bool overrideState = false) : base(value, overrideState) { } }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class VolumeComponentMenu : Attribute { public readonly string menu; public VolumeComponentMenu(string menu) { this.menu = menu; } }

    public partial class VolumeComponent : ScriptableObject
    {
        public bool active = true;
        List<VolumeParameter> m_Params;
        internal List<VolumeParameter> parameters => m_Params ??= GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Where(f => typeof(VolumeParameter).IsAssignableFrom(f.FieldType)).OrderBy(f => f.MetadataToken).Select(f => (VolumeParameter)f.GetValue(this)).Where(p => p != null).ToList();
    }

    public sealed partial class VolumeProfile : ScriptableObject
    {
        public List<VolumeComponent> components = new List<VolumeComponent>();
    }

    public partial class Volume : MonoBehaviour
    {
        public bool isGlobal = true;
        public float priority;
        public float weight = 1f;
        public VolumeProfile profile { get; set; }
    }

    public sealed partial class VolumeStack
    {
        internal readonly Dictionary<Type, VolumeComponent> components = new Dictionary<Type, VolumeComponent>();
        internal readonly Dictionary<Type, VolumeComponent> defaults = new Dictionary<Type, VolumeComponent>();
        public T GetComponent<T>() where T : VolumeComponent => (T)GetComponent(typeof(T));
        /// <summary>
        /// A type never asked for is created on demand, together with a fresh default copy that
        /// VolumeManager.Update resets from, whereas Unity's stack already holds every component
        /// type and gives null for an unknown one.
        /// </summary>
        public VolumeComponent GetComponent(Type type)
        {
            if (!components.TryGetValue(type, out var c))
            {
                components[type] = c = (VolumeComponent)ScriptableObject.CreateInstance(type);
                defaults[type] = (VolumeComponent)ScriptableObject.CreateInstance(type);
            }
            return c;
        }
    }

    public sealed partial class VolumeManager
    {
        public static VolumeManager instance { get; } = new VolumeManager();
        public VolumeStack stack { get; set; } = new VolumeStack();

        public void Update(Transform trigger, LayerMask layerMask) => Update(stack, trigger, layerMask);
        /// <summary>
        /// trigger is ignored and only global volumes count, each blended by its clamped weight
        /// alone, whereas Unity also blends local volumes by the trigger's distance to their
        /// colliders and their blend distance.
        /// </summary>
        public void Update(VolumeStack stack, Transform trigger, LayerMask layerMask)
        {
            foreach (var t in CoreUtils.GetAllTypesDerivedFrom<VolumeComponent>().Where(t => !t.IsAbstract)) stack.GetComponent(t);
            foreach (var kv in stack.components)
            {
                var def = stack.defaults[kv.Key].parameters;
                var ps = kv.Value.parameters;
                for (int i = 0; i < ps.Count; i++) { ps[i].SetValue(def[i]); ps[i].overrideState = false; }
            }
            var volumes = Object.FindObjectsOfType<Volume>()
                .Where(v => v.isActiveAndEnabled && v.profile != null && v.weight > 0f && (layerMask.value & (1 << v.gameObject.layer)) != 0 && v.isGlobal)
                .OrderBy(v => v.priority);
            foreach (var v in volumes)
                foreach (var c in v.profile.components)
                {
                    if (c == null || !c.active) continue;
                    var state = stack.GetComponent(c.GetType()).parameters;
                    var from = c.parameters;
                    for (int i = 0; i < from.Count; i++)
                        if (from[i].overrideState) { state[i].overrideState = true; state[i].Interp(from[i], Mathf.Clamp01(v.weight)); }
                }
        }
    }
}
