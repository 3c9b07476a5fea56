// Stand-in for Unity's animation types (Animator, AnimatorStateInfo, AnimatorClipInfo, RuntimeAnimatorController,
// AnimatorOverrideController, StateMachineBehaviour, legacy Animation/AnimationState, AnimationCurve, Keyframe,
// Gradient, AnimatorControllerPlayable): only the members this project calls. No poses are sampled: the Animator
// keeps parameters and the current state per layer, and entering/leaving a state calls the controller's
// StateMachineBehaviours. A controller's states are its base controller's clips (state name = clip name).
using System;
using System.Collections.Generic;
using UnityEngine.Animations;

namespace UnityEngine
{
    /// <summary>
    /// Keeps animation state as plain data instead of sampling poses: parameters live in hash-keyed
    /// maps, each layer holds one entered state, and a Play or cross-fade looks the state up among
    /// the base controller's clip names, with or without the base-layer prefix, before calling the
    /// controller's behaviours. An override controller only changes which clip a found state
    /// yields, while AnimationCurve and Gradient compute values from their keys on each Evaluate
    /// call.
    /// </summary>
    public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2 }
    public enum AnimationBlendMode { Blend = 0, Additive = 1 }

    public partial struct AnimatorStateInfo
    {
        internal int m_Name, m_Path;
        public int fullPathHash => m_Path;
    }

    public partial struct AnimatorClipInfo
    {
        internal AnimationClip m_Clip;
        public AnimationClip clip => m_Clip;
    }

    public partial class AnimatorControllerParameter
    {
        public string name { get; set; }
        public int nameHash => Animator.StringToHash(name);
    }

    public partial class RuntimeAnimatorController : Object
    {
        AnimationClip[] m_Clips = new AnimationClip[0];
        public virtual AnimationClip[] animationClips { get => m_Clips; set => m_Clips = value ?? new AnimationClip[0]; }
        // What Unity keeps inside the controller asset: its parameters and the behaviours on its states.
        public virtual List<AnimatorControllerParameter> parameters { get; } = new List<AnimatorControllerParameter>();
        public virtual List<StateMachineBehaviour> behaviours { get; } = new List<StateMachineBehaviour>();
    }

    public partial class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly Dictionary<AnimationClip, AnimationClip> m_Overrides = new Dictionary<AnimationClip, AnimationClip>();
        public AnimatorOverrideController() { }
        public AnimatorOverrideController(RuntimeAnimatorController controller) { runtimeAnimatorController = controller; }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        AnimationClip[] BaseClips => runtimeAnimatorController != null ? runtimeAnimatorController.animationClips : new AnimationClip[0];
        public AnimationClip this[AnimationClip clip]
        {
            get => clip != null && m_Overrides.TryGetValue(clip, out var o) ? o : null;
            set { if (clip == null) return; if (value == null) m_Overrides.Remove(clip); else m_Overrides[clip] = value; }
        }
        public AnimationClip this[string name]
        {
            get => this[Array.Find(BaseClips, c => c != null && c.name == name)];
            set => this[Array.Find(BaseClips, c => c != null && c.name == name)] = value;
        }
        public override AnimationClip[] animationClips
        {
            get => Array.ConvertAll(BaseClips, c => this[c] ?? c);
            set { }
        }
        public override List<AnimatorControllerParameter> parameters => runtimeAnimatorController != null ? runtimeAnimatorController.parameters : base.parameters;
        public override List<StateMachineBehaviour> behaviours => runtimeAnimatorController != null ? runtimeAnimatorController.behaviours : base.behaviours;
    }

    public abstract partial class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, AnimatorControllerPlayable controller) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, AnimatorControllerPlayable controller) { }
    }

    public partial class Animator : Behaviour
    {
        readonly Dictionary<int, float> m_Floats = new Dictionary<int, float>();
        readonly Dictionary<int, int> m_Ints = new Dictionary<int, int>();
        readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();
        readonly Dictionary<int, AnimatorStateInfo> m_States = new Dictionary<int, AnimatorStateInfo>();

        public float speed { get; set; } = 1f;
        public AnimatorCullingMode cullingMode { get; set; }
        public Avatar avatar { get; set; }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        /// <summary>
        /// There is always exactly one layer while a controller is set, unlike Unity, which reports
        /// the controller's own layer count.
        /// </summary>
        public int layerCount => runtimeAnimatorController != null ? 1 : 0;
        public AnimatorControllerParameter[] parameters => runtimeAnimatorController != null ? runtimeAnimatorController.parameters.ToArray() : new AnimatorControllerParameter[0];
        public int parameterCount => parameters.Length;

        public static int StringToHash(string name)
        {
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in name ?? "") h = (h ^ c) * 16777619;
                return (int)h;
            }
        }

        public float GetFloat(string name) => GetFloat(StringToHash(name));
        public float GetFloat(int id) => m_Floats.TryGetValue(id, out var v) ? v : 0f;
        public void SetFloat(string name, float value) => SetFloat(StringToHash(name), value);
        public void SetFloat(int id, float value) => m_Floats[id] = value;
        /// <summary>
        /// The damped overloads ignore dampTime and deltaTime and set the value at once, unlike
        /// Unity, which moves the parameter toward the value over successive calls.
        /// </summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime) => SetFloat(StringToHash(name), value);
        public void SetFloat(int id, float value, float dampTime, float deltaTime) => SetFloat(id, value);
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => m_Bools.TryGetValue(id, out var v) && v;
        public void SetBool(string name, bool value) => SetBool(StringToHash(name), value);
        public void SetBool(int id, bool value) => m_Bools[id] = value;
        public int GetInteger(string name) => GetInteger(StringToHash(name));
        public int GetInteger(int id) => m_Ints.TryGetValue(id, out var v) ? v : 0;
        public void SetInteger(string name, int value) => SetInteger(StringToHash(name), value);
        public void SetInteger(int id, int value) => m_Ints[id] = value;
        public void SetTrigger(string name) => SetTrigger(StringToHash(name));
        /// <summary>
        /// A trigger is stored as a bool that stays true until ResetTrigger, unlike Unity, where a
        /// transition that consumes the trigger clears it; GetBool on the same id reads it too.
        /// </summary>
        public void SetTrigger(int id) => m_Bools[id] = true;
        public void ResetTrigger(string name) => ResetTrigger(StringToHash(name));
        public void ResetTrigger(int id) => m_Bools[id] = false;
        // No poses are sampled, so a layer's weight changes nothing.
        public void SetLayerWeight(int layerIndex, float weight) { }

        const string BaseLayer = "Base Layer.";
        // States are named after the base controller's clips; an override controller only swaps the clip each one plays.
        static AnimationClip[] StateClips(RuntimeAnimatorController c) => c is AnimatorOverrideController o && o.runtimeAnimatorController != null ? StateClips(o.runtimeAnimatorController) : c.animationClips;
        AnimationClip FindClip(int hash) => FindClip(hash, out _);
        AnimationClip FindClip(int hash, out string stateName)
        {
            stateName = null;
            if (runtimeAnimatorController == null) return null;
            var states = StateClips(runtimeAnimatorController);
            for (int i = 0; i < states.Length; i++)
                if (states[i] != null && (StringToHash(states[i].name) == hash || StringToHash(BaseLayer + states[i].name) == hash))
                {
                    stateName = states[i].name;
                    return runtimeAnimatorController.animationClips[i];
                }
            return null;
        }
        public bool HasState(int layerIndex, int stateID) => layerIndex < layerCount && FindClip(stateID) != null;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => m_States.TryGetValue(layerIndex, out var s) ? s : default;
        public void GetCurrentAnimatorClipInfo(int layerIndex, List<AnimatorClipInfo> clips)
        {
            clips.Clear();
            var c = FindClip(GetCurrentAnimatorStateInfo(layerIndex).m_Name);
            if (c != null) clips.Add(new AnimatorClipInfo { m_Clip = c });
        }

        public void Play(string stateName) => Play(StringToHash(stateName), -1, float.NegativeInfinity);
        public void Play(int stateNameHash) => Play(stateNameHash, -1, float.NegativeInfinity);
        public void Play(string stateName, int layer) => Play(StringToHash(stateName), layer, float.NegativeInfinity);
        public void Play(int stateNameHash, int layer) => Play(stateNameHash, layer, float.NegativeInfinity);
        public void Play(string stateName, int layer, float normalizedTime) => Play(StringToHash(stateName), layer, normalizedTime);
        /// <summary>
        /// normalizedTime is ignored and the state changes during this call, unlike Unity, which
        /// applies Play on the Animator's next update.
        /// </summary>
        public void Play(int stateNameHash, int layer, float normalizedTime) => EnterState(stateNameHash, layer < 0 ? 0 : layer);

        // No blending: a cross-fade switches to the target state at once.
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration) => CrossFadeInFixedTime(StringToHash(stateName), fixedTransitionDuration, -1, 0f, 0f);
        public void CrossFadeInFixedTime(int stateHashName, float fixedTransitionDuration) => CrossFadeInFixedTime(stateHashName, fixedTransitionDuration, -1, 0f, 0f);
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer) => CrossFadeInFixedTime(StringToHash(stateName), fixedTransitionDuration, layer, 0f, 0f);
        public void CrossFadeInFixedTime(int stateHashName, float fixedTransitionDuration, int layer) => CrossFadeInFixedTime(stateHashName, fixedTransitionDuration, layer, 0f, 0f);
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer, float fixedTimeOffset) => CrossFadeInFixedTime(StringToHash(stateName), fixedTransitionDuration, layer, fixedTimeOffset, 0f);
        public void CrossFadeInFixedTime(int stateHashName, float fixedTransitionDuration, int layer, float fixedTimeOffset) => CrossFadeInFixedTime(stateHashName, fixedTransitionDuration, layer, fixedTimeOffset, 0f);
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer, float fixedTimeOffset, float normalizedTransitionTime) => CrossFadeInFixedTime(StringToHash(stateName), fixedTransitionDuration, layer, fixedTimeOffset, normalizedTransitionTime);
        public void CrossFadeInFixedTime(int stateHashName, float fixedTransitionDuration, int layer, float fixedTimeOffset, float normalizedTransitionTime) => EnterState(stateHashName, layer < 0 ? 0 : layer);

        void EnterState(int hash, int layer)
        {
            var clip = FindClip(hash, out var stateName);
            if (clip == null) { Debug.LogWarning($"Animator.GotoState: State could not be found"); return; }
            var playable = new AnimatorControllerPlayable(this);
            var behaviours = runtimeAnimatorController.behaviours.ToArray();
            if (m_States.TryGetValue(layer, out var old))
                foreach (var b in behaviours) { b.OnStateExit(this, old, layer); b.OnStateExit(this, old, layer, playable); }
            var info = new AnimatorStateInfo { m_Name = StringToHash(stateName), m_Path = StringToHash(BaseLayer + stateName) };
            m_States[layer] = info;
            foreach (var b in behaviours) { b.OnStateEnter(this, info, layer); b.OnStateEnter(this, info, layer, playable); }
        }
    }

    public partial class AnimationState
    {
        internal AnimationState(AnimationClip clip, string name) { this.clip = clip; this.name = name; }
        public AnimationClip clip { get; }
        public string name { get; }
    }

    // Legacy Animation: clips by name; nothing is animated, so Play/CrossFade only find the named state.
    public sealed partial class Animation : Behaviour
    {
        readonly List<AnimationState> m_States = new List<AnimationState>();
        public AnimationClip clip { get; set; }
        AnimationState Find(string name) => m_States.Find(s => s.name == name);

        public void AddClip(AnimationClip clip, string newName)
        {
            m_States.RemoveAll(s => s.name == newName);
            m_States.Add(new AnimationState(clip, newName));
        }
        public AnimationClip GetClip(string name) => Find(name)?.clip;
        public bool Play()
        {
            if (clip == null) return false;
            if (!m_States.Exists(s => s.clip == clip)) AddClip(clip, clip.name);
            return Play(m_States.Find(s => s.clip == clip).name);
        }
        public bool Play(string animation) => Find(animation) != null;
        public void CrossFade(string animation) => Play(animation);
    }

    [Serializable]
    public partial struct Keyframe
    {
        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
        public float time { get; set; }
        public float value { get; set; }
        public float inTangent { get; set; }
        public float outTangent { get; set; }
    }

    // Hermite interpolation between keys; clamped outside the first and last key.
    [Serializable]
    public partial class AnimationCurve
    {
        readonly Keyframe[] m_Keys;
        public AnimationCurve(params Keyframe[] keys)
        {
            m_Keys = keys != null ? (Keyframe[])keys.Clone() : new Keyframe[0];
            Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time));
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float t = timeEnd != timeStart ? (valueEnd - valueStart) / (timeEnd - timeStart) : 0f;
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, t), new Keyframe(timeEnd, valueEnd, t, 0f));
        }

        public float Evaluate(float time)
        {
            if (m_Keys.Length == 0) return 0f;
            if (time <= m_Keys[0].time) return m_Keys[0].value;
            var last = m_Keys[m_Keys.Length - 1];
            if (time >= last.time) return last.value;
            int i = 1;
            while (m_Keys[i].time < time) i++;
            Keyframe k0 = m_Keys[i - 1], k1 = m_Keys[i];
            float dt = k1.time - k0.time;
            if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value;
            float t = (time - k0.time) / dt, t2 = t * t, t3 = t2 * t;
            return (2f * t3 - 3f * t2 + 1f) * k0.value + (t3 - 2f * t2 + t) * k0.outTangent * dt
                 + (-2f * t3 + 3f * t2) * k1.value + (t3 - t2) * k1.inTangent * dt;
        }
    }

    [Serializable] public partial struct GradientColorKey { public Color color; public float time; public GradientColorKey(Color col, float time) { color = col; this.time = time; } }
    [Serializable] public partial struct GradientAlphaKey { public float alpha; public float time; public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; } }

    // Colour from the colour keys and alpha from the alpha keys, each blended linearly.
    [Serializable]
    public partial class Gradient
    {
        public GradientColorKey[] colorKeys { get; set; } = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        public GradientAlphaKey[] alphaKeys { get; set; } = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        static T Blend<T>(T[] keys, float t, Func<T, float> time, Func<T, T, float, T> lerp, T none)
        {
            if (keys == null || keys.Length == 0) return none;
            var sorted = (T[])keys.Clone();
            Array.Sort(sorted, (a, b) => time(a).CompareTo(time(b)));
            if (t <= time(sorted[0])) return sorted[0];
            for (int i = 1; i < sorted.Length; i++)
                if (t <= time(sorted[i])) return lerp(sorted[i - 1], sorted[i], (t - time(sorted[i - 1])) / Mathf.Max(time(sorted[i]) - time(sorted[i - 1]), 1e-6f));
            return sorted[sorted.Length - 1];
        }

        public Color Evaluate(float time)
        {
            var c = Blend(colorKeys, time, k => k.time, (a, b, f) => new GradientColorKey(Color.Lerp(a.color, b.color, f), 0f), new GradientColorKey(Color.white, 0f)).color;
            c.a = Blend(alphaKeys, time, k => k.time, (a, b, f) => new GradientAlphaKey(Mathf.Lerp(a.alpha, b.alpha, f), 0f), new GradientAlphaKey(1f, 0f)).alpha;
            return c;
        }
    }
}

namespace UnityEngine.Animations
{
    // The playable an Animator hands to its StateMachineBehaviours: clip info comes from that Animator.
    public partial struct AnimatorControllerPlayable
    {
        readonly Animator m_Animator;
        internal AnimatorControllerPlayable(Animator animator) { m_Animator = animator; }
        public void GetCurrentAnimatorClipInfo(int layerIndex, List<AnimatorClipInfo> clips)
        {
            if (m_Animator != null) m_Animator.GetCurrentAnimatorClipInfo(layerIndex, clips); else clips.Clear();
        }
        public void GetNextAnimatorClipInfo(int layerIndex, List<AnimatorClipInfo> clips) => clips.Clear();
    }
}
