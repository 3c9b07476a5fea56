/*
 * Drives one effect prefab: its particle systems play, pause, resume and stop together at a common
 * playback speed. A non-looping effect finishes after its duration (scaled by the speed) or when
 * stopped; every WaitFinsh callback then runs once and is dropped.
 */
using System;
using UnityEngine;

namespace Nirvana
{
    public sealed class EffectControl : MonoBehaviour
    {
        /// <summary>
        /// Effect time, in seconds, before a non-looping effect stops itself. Update scales elapsed
        /// time by playbackSpeed, so a duration of 1 at speed 2 ends after 0.5 real seconds.
        /// </summary>
        [SerializeField] private float duration = 1f;
        [SerializeField] private bool looping;

        private ParticleSystem[] particles;
        private float playbackSpeed = 1f;
        private float time;
        private bool playing;
        private bool paused;
        /// <summary>
        /// Holds the WaitFinsh callbacks. Finish clears it before invoking them, so a callback
        /// added once runs on one finish only. Callbacks added during that run wait for the next
        /// finish.
        /// </summary>
        private Action finished;

        public float PlaybackSpeed
        {
            get { return playbackSpeed; }
            set
            {
                playbackSpeed = value;
                foreach (var ps in Particles)
                {
                    var main = ps.main;
                    main.simulationSpeed = value;
                }
            }
        }

        /// <summary>
        /// Looked up on first use, inactive children included, and then cached. Particle systems
        /// added to the hierarchy later are never driven.
        /// </summary>
        private ParticleSystem[] Particles => particles ?? (particles = GetComponentsInChildren<ParticleSystem>(true));

        public void WaitFinsh(Action callback)
        {
            finished += callback;
        }

        public void Play()
        {
            time = 0f;
            playing = true;
            paused = false;
            foreach (var ps in Particles) ps.Play(true);
        }

        public void Pause()
        {
            if (!playing) return;
            paused = true;
            foreach (var ps in Particles) ps.Pause(true);
        }

        public void Resume()
        {
            if (!playing || !paused) return;
            paused = false;
            foreach (var ps in Particles) ps.Play(true);
        }

        public void Stop()
        {
            foreach (var ps in Particles) ps.Stop(true);
            // Finish runs even if the effect was not playing, so an explicit Stop always flushes
            // the pending callbacks.
            Finish();
        }

        public void Reset()
        {
            time = 0f;
            playing = false;
            paused = false;
            foreach (var ps in Particles) ps.Stop(true);
            // Unlike Stop, this does not call Finish. Registered WaitFinsh callbacks survive and
            // fire on a later finish.
            PlaybackSpeed = 1f;
        }

        private void Update()
        {
            // A looping effect never times out. Only Stop ends it, and a paused effect does not
            // accumulate time.
            if (!playing || paused || looping) return;
            time += Time.deltaTime * playbackSpeed;
            if (time >= duration) Stop();
        }

        private void Finish()
        {
            playing = false;
            paused = false;
            var callbacks = finished;
            finished = null;
            callbacks?.Invoke();
        }
    }
}
