// Stand-in for Unity's AudioClip, AudioSource, AudioType and AudioMixer: only the members this project calls.
// No sound: a WAV clip knows its channels, rate and length from its header; a source "plays" for the clip's length.
using System;

namespace UnityEngine
{
    public enum AudioType { UNKNOWN = 0, WAV = 20, MPEG = 13, OGGVORBIS = 14 }

    public sealed partial class AudioClip : Object
    {
        public delegate void PCMReaderCallback(float[] data);
        public delegate void PCMSetPositionCallback(int position);

        public int channels { get; private set; }
        int frequency, samples;
        public float length => frequency > 0 ? (float)samples / frequency : 0f;
        public bool UnloadAudioData() => true;

        // Reads a RIFF/WAVE header; other types keep no format data. A WAV body without a valid header gives null.
        internal static AudioClip FromBytes(string name, byte[] b, AudioType type)
        {
            var clip = new AudioClip { name = name };
            bool riff = b.Length >= 12 && b[0] == 'R' && b[1] == 'I' && b[2] == 'F' && b[3] == 'F' && b[8] == 'W' && b[9] == 'A';
            if (!riff) return type == AudioType.WAV ? null : clip;
            int bits = 0;
            for (int i = 12; i + 8 <= b.Length;)
            {
                int size = BitConverter.ToInt32(b, i + 4), d = i + 8;
                if (b[i] == 'f' && b[i + 1] == 'm' && d + 16 <= b.Length)
                { clip.channels = BitConverter.ToInt16(b, d + 2); clip.frequency = BitConverter.ToInt32(b, d + 4); bits = BitConverter.ToInt16(b, d + 14); }
                else if (b[i] == 'd' && b[i + 1] == 'a' && clip.channels > 0 && bits > 0)
                    clip.samples = Math.Min(size, b.Length - d) / (clip.channels * bits / 8);
                if (size < 0) break;
                i = d + size + (size & 1);
            }
            return clip.channels > 0 ? clip : null;
        }
    }

    public partial class AudioSource : Behaviour
    {
        bool m_playing;
        float m_start;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying => m_playing && clip != null && isActiveAndEnabled && (loop || Time.time - m_start < clip.length);
        public float time
        {
            get => m_playing && clip != null && clip.length > 0 ? (Time.time - m_start) % clip.length : 0f;
            set => m_start = Time.time - value;
        }
        public void Play() { m_playing = true; m_start = Time.time; }
        public void Stop() => m_playing = false;
    }
}

namespace UnityEngine.Audio
{
    public partial class AudioMixer : Object { }
}
