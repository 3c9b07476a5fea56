// Stand-in for Unity's Sprite, SpriteAtlas, AnimationClip, Avatar, ShaderVariantCollection, the experimental
// ShaderWarmup, Timeline's assets and tracks, and PlayableDirector: only the members this project calls.
// A SpriteAtlas loaded from a bundle packs that bundle's `name:Sprite` entries into one page texture (a fixed
// 256x256: the entries carry no pixels); GetSprite returns a clone on that texture.
using System;
using System.Collections.Generic;
using UnityEngine.Playables;

namespace UnityEngine
{
    public sealed partial class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
        public Rect rect { get; internal set; }
        /// <summary>
        /// Sprites here carry empty geometry arrays, whereas Unity fills vertices, triangles and uv
        /// from the sprite's mesh.
        /// </summary>
        public Vector2[] vertices { get; internal set; } = new Vector2[0];
        public ushort[] triangles { get; internal set; } = new ushort[0];
        public Vector2[] uv { get; internal set; } = new Vector2[0];
    }

    public partial class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public partial class Avatar : Object { }

    public sealed partial class ShaderVariantCollection : Object { }

}

namespace UnityEngine.U2D
{
    public partial class SpriteAtlas : Object
    {
        internal AssetBundle m_Bundle;
        Texture2D m_Texture;
        public Sprite GetSprite(string name)
        {
            var s = m_Bundle?.Load(name, typeof(Sprite), true) as Sprite;
            if (s == null) return null;
            s.texture = m_Texture ??= new Texture2D(256, 256) { name = this.name };
            var clone = Instantiate(s);
            clone.name = s.name + "(Clone)";
            return clone;
        }
    }
}

namespace UnityEngine.Experimental.Rendering
{
    public partial struct ShaderWarmupSetup
    {
        public global::UnityEngine.Rendering.VertexAttributeDescriptor[] vdecl;
    }

    public static partial class ShaderWarmup
    {
        /// <summary>
        /// No shader variants are compiled here: only null arguments are checked.
        /// </summary>
        public static void WarmupShaderFromCollection(ShaderVariantCollection collection, Shader shader, ShaderWarmupSetup setup)
        {
            if (collection == null || shader == null) throw new ArgumentNullException(collection == null ? nameof(collection) : nameof(shader));
        }
    }
}

namespace UnityEngine.Playables
{
    public enum PlayState { Paused = 0, Playing = 1, Delayed = 2 }

    public partial class PlayableAsset : ScriptableObject { }

    public partial class PlayableDirector : Behaviour
    {
        public bool playOnAwake { get; set; } = true;
        public PlayState state { get; private set; } = PlayState.Paused;
        public double time { get; set; }
        public PlayableAsset playableAsset { get; set; }
        /// <summary>
        /// Bindings are ignored, and Play and Stop only change state, so time never advances as it
        /// does in Unity.
        /// </summary>
        public void SetGenericBinding(Object key, Object value) { }
        public void Play() => state = PlayState.Playing;
        public void Stop() => state = PlayState.Paused;
    }
}

namespace UnityEngine.Timeline
{
    public partial class TimelineClip
    {
        public Object asset { get; set; }
    }

    public partial class TimelineAsset : PlayableAsset
    {
        internal readonly List<TrackAsset> m_Tracks = new List<TrackAsset>();
        public IEnumerable<TrackAsset> GetOutputTracks() => m_Tracks;
    }

    public partial class TrackAsset : PlayableAsset
    {
        internal readonly List<TimelineClip> m_Clips = new List<TimelineClip>();
        public IEnumerable<TimelineClip> GetClips() => m_Clips;
        public bool muted { get; set; }
    }

    public partial class AnimationTrack : TrackAsset { }

    public partial class AnimationPlayableAsset : PlayableAsset
    {
        public AnimationClip clip { get; set; }
    }
}
