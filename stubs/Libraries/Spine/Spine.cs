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
        public float Duration { get; }
        public override string ToString() => Name;
    }

    public partial class SkeletonData
    {
        public readonly List<Animation> Animations = new List<Animation>();
        /// <summary>
        /// A null name gives null here, where spine-csharp throws ArgumentNullException.
        /// </summary>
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
        internal Animation animation;
        internal bool loop, completed;
        internal float delay, trackTime;
        internal TrackEntry next;
        public override string ToString() => animation?.Name ?? "<none>";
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

        Animation Find(string name) => Data?.SkeletonData?.FindAnimation(name) ?? throw new ArgumentException("Animation not found: " + name, nameof(name));

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) => SetAnimation(trackIndex, Find(animationName), loop);
        public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            if (animation == null) throw new ArgumentNullException(nameof(animation));
            // The old entry ends at once, with no mixing, unlike Spine, which keeps it as the
            // entry mixed from and raises Interrupt.
            ClearTrack(trackIndex);
            var e = new TrackEntry { animation = animation, loop = loop };
            m_tracks[trackIndex] = e;
            Start?.Invoke(e);
            return e;
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay) => AddAnimation(trackIndex, Find(animationName), loop, delay);
        public TrackEntry AddAnimation(int trackIndex, Animation animation, bool loop, float delay)
        {
            if (animation == null) throw new ArgumentNullException(nameof(animation));
            // On an empty track the delay is dropped, while Spine still keeps it on the new entry.
            if (!m_tracks.TryGetValue(trackIndex, out var last)) return SetAnimation(trackIndex, animation, loop);
            while (last.next != null) last = last.next;
            // No mix duration is taken off, and a looping last entry is not waited out to the end
            // of its current loop as in Spine.
            if (delay <= 0f) delay = Math.Max(0f, last.animation.Duration - last.trackTime + delay);
            var e = new TrackEntry { animation = animation, loop = loop, delay = delay };
            last.next = e;
            return e;
        }

        public TrackEntry SetEmptyAnimation(int trackIndex, float mixDuration) => SetAnimation(trackIndex, s_empty, false);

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
            for (var n = e.next; n != null; n = n.next) Dispose?.Invoke(n);
        }

        public void Update(float delta)
        {
            foreach (var i in m_tracks.Keys.ToArray())
            {
                var e = m_tracks[i];
                float before = e.trackTime, duration = e.animation.Duration;
                e.trackTime += delta;
                if (e.loop ? duration > 0f && (int)(e.trackTime / duration) > (int)(before / duration) : !e.completed && e.trackTime >= duration)
                {
                    e.completed = !e.loop;
                    // Complete is raised here in Update, where Spine raises it from Apply.
                    Complete?.Invoke(e);
                }
                var next = e.next;
                if (next == null) continue;
                next.delay -= delta;
                if (next.delay > 0f) continue;
                m_tracks[i] = next;
                next.trackTime = -next.delay;
                next.delay = 0f;
                End?.Invoke(e);
                Dispose?.Invoke(e);
                Start?.Invoke(next);
            }
        }

        public bool Apply(Skeleton skeleton)
        {
            if (skeleton == null) throw new ArgumentNullException(nameof(skeleton));
            // No pose is applied to the skeleton, unlike Spine.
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
        public Material[] materials = new Material[0];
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
