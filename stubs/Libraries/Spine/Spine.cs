// Stand-in for the Spine runtimes (spine-csharp and spine-unity): only the members this project calls.
// AnimationState keeps tracks of entries, advances their time, runs queued entries and raises Start, Complete, End and Dispose.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Spine
{
    public partial class Animation
    {
        public Animation(string name, float duration) { Name = name; Duration = duration; }
        public string Name { get; }
        public float Duration { get; set; }
        public override string ToString() => Name;
    }

    public partial class SkeletonData
    {
        public readonly List<Animation> Animations = new List<Animation>();
        public Animation FindAnimation(string animationName) => Animations.Find(a => a.Name == animationName);
    }

    public partial class Skeleton { }

    public partial class Event { }

    public partial class AnimationStateData
    {
        public AnimationStateData(SkeletonData skeletonData) { SkeletonData = skeletonData; }
        public SkeletonData SkeletonData { get; }
    }

    public partial class TrackEntry
    {
        public Animation Animation { get; internal set; }
        public int TrackIndex { get; internal set; }
        public bool Loop { get; set; }
        public float Delay { get; set; }
        public float TrackTime { get; set; }
        public float TimeScale { get; set; } = 1f;
        public float MixDuration { get; set; }
        public TrackEntry Next { get; internal set; }
        internal bool completed;
        public override string ToString() => Animation?.Name ?? "<none>";
    }

    public partial class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

        public event TrackEntryDelegate Start, End, Dispose, Complete;
        public event TrackEntryEventDelegate Event;

        readonly Dictionary<int, TrackEntry> m_tracks = new Dictionary<int, TrackEntry>();
        static readonly Animation s_empty = new Animation("<empty>", 0f);

        public AnimationState(AnimationStateData data) { Data = data; }
        public AnimationStateData Data { get; set; }
        public float TimeScale { get; set; } = 1f;

        Animation Find(string name) => Data?.SkeletonData?.FindAnimation(name) ?? throw new ArgumentException("Animation not found: " + name, nameof(name));

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) => SetAnimation(trackIndex, Find(animationName), loop);
        public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            if (animation == null) throw new ArgumentNullException(nameof(animation));
            ClearTrack(trackIndex);
            var e = new TrackEntry { Animation = animation, TrackIndex = trackIndex, Loop = loop };
            m_tracks[trackIndex] = e;
            Begin(e);
            return e;
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay) => AddAnimation(trackIndex, Find(animationName), loop, delay);
        public TrackEntry AddAnimation(int trackIndex, Animation animation, bool loop, float delay)
        {
            if (animation == null) throw new ArgumentNullException(nameof(animation));
            if (!m_tracks.TryGetValue(trackIndex, out var last)) return SetAnimation(trackIndex, animation, loop);
            while (last.Next != null) last = last.Next;
            if (delay <= 0f) delay = Math.Max(0f, last.Animation.Duration - last.TrackTime + delay);
            var e = new TrackEntry { Animation = animation, TrackIndex = trackIndex, Loop = loop, Delay = delay };
            last.Next = e;
            return e;
        }

        public TrackEntry SetEmptyAnimation(int trackIndex, float mixDuration)
        {
            var e = SetAnimation(trackIndex, s_empty, false);
            e.MixDuration = mixDuration;
            return e;
        }

        public void ClearTracks()
        {
            foreach (var i in m_tracks.Keys.ToArray()) ClearTrack(i);
        }

        void ClearTrack(int trackIndex)
        {
            if (!m_tracks.TryGetValue(trackIndex, out var e)) return;
            m_tracks.Remove(trackIndex);
            End?.Invoke(e);
            Dispose?.Invoke(e);
            for (var n = e.Next; n != null; n = n.Next) Dispose?.Invoke(n);
        }

        void Begin(TrackEntry e) => Start?.Invoke(e);

        public void Update(float delta)
        {
            delta *= TimeScale;
            foreach (var i in m_tracks.Keys.ToArray())
            {
                var e = m_tracks[i];
                float d = delta * e.TimeScale, before = e.TrackTime, duration = e.Animation.Duration;
                e.TrackTime += d;
                if (e.Loop ? duration > 0f && (int)(e.TrackTime / duration) > (int)(before / duration) : !e.completed && e.TrackTime >= duration)
                {
                    e.completed = !e.Loop;
                    Complete?.Invoke(e);
                }
                var next = e.Next;
                if (next == null) continue;
                next.Delay -= d;
                if (next.Delay > 0f) continue;
                m_tracks[i] = next;
                next.TrackTime = -next.Delay * next.TimeScale;
                next.Delay = 0f;
                End?.Invoke(e);
                Dispose?.Invoke(e);
                Begin(next);
            }
        }

        public bool Apply(Skeleton skeleton)
        {
            if (skeleton == null) throw new ArgumentNullException(nameof(skeleton));
            return m_tracks.Count > 0;
        }

        public override string ToString() => m_tracks.Count == 0 ? "<none>" : string.Join(", ", m_tracks.OrderBy(t => t.Key).Select(t => t.Value.ToString()));
    }
}

namespace Spine.Unity
{
    public delegate void UpdateBonesDelegate(ISkeletonAnimation animated);
    public delegate void MeshGeneratorDelegate(MeshGeneratorBuffers buffers);

    public partial interface ISkeletonAnimation { }

    public partial struct MeshGeneratorBuffers { }

    public partial class AtlasAsset : ScriptableObject
    {
        public TextAsset atlasFile;
        public Material[] materials;
    }

    public partial class SkeletonDataAsset : ScriptableObject
    {
        public AtlasAsset[] atlasAssets = new AtlasAsset[0];
        public TextAsset skeletonJSON;
    }

    public partial class SkeletonGraphic : UnityEngine.UI.MaskableGraphic, ISkeletonAnimation
    {
        public delegate void SkeletonRendererDelegate(SkeletonGraphic skeletonGraphic);
    }
}

namespace Spine.Collections
{
    public partial class OrderedDictionary<TKey, TValue> : System.Collections.Generic.OrderedDictionary<TKey, TValue>
    {
        public OrderedDictionary(IEqualityComparer<TKey> comparer) : base(comparer) { }
    }
}
