namespace SrpEngine.WebGL
{
    /// <summary>
    /// The timeline track kinds TimelineAssetAttach streams assets for.
    /// </summary>
    public static class WebGLSrpTrackType
    {
        public const TimelineAssetAttach.TrackType AnimationTrack = TimelineAssetAttach.TrackType.AnimationTrack;
    }
}
