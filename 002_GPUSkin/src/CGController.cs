/*
 * Plays a cut scene: the timeline of the PlayableDirector beside it. AddActor binds an actor to the
 * timeline track of that name (false when there is none), SetTrackMute mutes a track, Play starts the
 * director and shows the CG camera (Camera); when the director stops playing on its own the CG camera is
 * hidden and the play-end callback runs (Stop hides it without the callback). The CG's choice buttons
 * call OnOperaBtnClick with their index, which reaches the callback set for that index.
 * CurDirectorTime is the director's time (WebGLWXAudioSource seeks its clip to it).
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

public class CGController : MonoBehaviour
{
    public Transform Camera;

    readonly Dictionary<int, Action<int>> operaBtnCallbacks = new Dictionary<int, Action<int>>();
    Action playEndCallback;
    PlayableDirector director;
    bool playing;

    PlayableDirector Director => director != null ? director : director = GetComponent<PlayableDirector>();
    public float CurDirectorTime => Director != null ? (float)Director.time : 0f;
    public PlayableDirector GetPlayableDirector() => Director;

    TrackAsset FindTrack(string trackName)
    {
        if (Director != null && Director.playableAsset is TimelineAsset timeline)
            foreach (var track in timeline.GetOutputTracks())
                if (track.name == trackName) return track;
        return null;
    }

    public bool AddActor(GameObject actor, string trackName)
    {
        var track = FindTrack(trackName);
        if (track == null) return false;
        Director.SetGenericBinding(track, actor);
        return true;
    }

    public void SetTrackMute(string trackName, bool mute)
    {
        var track = FindTrack(trackName);
        if (track != null) track.muted = mute;
    }

    public void SetPlayEndCallback(Action callback) => playEndCallback = callback;
    public void SetOperaBtnCallback(int index, Action<int> callback) => operaBtnCallbacks[index] = callback;

    public void OnOperaBtnClick(int index)
    {
        if (operaBtnCallbacks.TryGetValue(index, out var callback)) callback?.Invoke(index);
    }

    public void Play()
    {
        if (Camera != null) Camera.gameObject.SetActive(true);
        Director.Play();
        playing = true;
    }

    public void Stop()
    {
        playing = false;
        Director.Stop();
        if (Camera != null) Camera.gameObject.SetActive(false);
    }

    void Update()
    {
        if (!playing || Director.state == PlayState.Playing) return;
        playing = false;
        if (Camera != null) Camera.gameObject.SetActive(false);
        playEndCallback?.Invoke();
    }
}
