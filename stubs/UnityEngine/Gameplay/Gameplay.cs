// Stand-in for Unity's mouse Input, RaycastHit.collider and for the PlayableDirector/Timeline members the gameplay classes
// (ClickManager, CGController) call. The host or a test delivers mouse presses with SetMouseButton and
// moves the pointer with mousePosition; a press or release set between frames is "Down"/"Up" in the next frame.
using System.Collections.Generic;
using UnityEngine.Timeline;

namespace UnityEngine
{
    public static partial class Input
    {
        static readonly int[] s_downFrame = { -1, -1, -1 }, s_upFrame = { -1, -1, -1 };
        public static Vector3 mousePosition { get; set; }
        public static bool GetMouseButtonDown(int button) => s_downFrame[button] == Time.frameCount;
        public static bool GetMouseButtonUp(int button) => s_upFrame[button] == Time.frameCount;
        public static void SetMouseButton(int button, bool down) => (down ? s_downFrame : s_upFrame)[button] = Time.frameCount + 1;
    }

    public partial struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }
}

namespace UnityEngine.Playables
{
    public partial class PlayableDirector
    {
        public double time { get; set; }
        public PlayableAsset playableAsset { get; set; }
        public void SetGenericBinding(Object key, Object value) { }
    }
}

namespace UnityEngine.Timeline
{
    public partial class TimelineAsset : Playables.PlayableAsset
    {
        internal readonly List<TrackAsset> m_Tracks = new List<TrackAsset>();
        public IEnumerable<TrackAsset> GetOutputTracks() => m_Tracks;
    }

    public partial class TrackAsset
    {
        public bool muted { get; set; }
    }
}
