// A plain stand-in of the Unity engine, which can't run here: the components that the game's
// scripts, BeatDetection and the start use, with only the members that they call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Component
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => parameters[name] = value;

        public bool GetBool(string name) => parameters.GetValueOrDefault(name);
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class Collider2D : Component
    {
    }

    public class Collision2D
    {
    }

    /// <summary>Samples of sound, interleaved by channel.</summary>
    public class AudioClip
    {
        float[] data;
        int channels;

        public int frequency { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { data = new float[lengthSamples * channels], channels = channels, frequency = frequency };

        public bool SetData(float[] data, int offsetSamples)
        {
            Array.Copy(data, 0, this.data, offsetSamples * channels, data.Length);
            return true;
        }

        /// <summary>The sample at that index of the channel; silence outside the clip.</summary>
        internal float Sample(int index, int channel) =>
            index >= 0 && index < data.Length / channels ? data[index * channels + channel] : 0;
    }

    /// <summary>From Play on, plays its clip at the pace of Time.time.</summary>
    public class AudioSource : Component
    {
        float? playedFrom;

        public AudioClip clip;

        public void Play() => playedFrom = Time.time;

        /// <summary>Fills samples with the channel's samples just played, the newest last.</summary>
        public void GetOutputData(float[] samples, int channel)
        {
            int end = playedFrom.HasValue ? (int)((Time.time - playedFrom.Value) * clip.frequency) : -samples.Length;
            for (int i = 0; i < samples.Length; i++)
            {
                samples[i] = clip.Sample(end - samples.Length + i, channel);
            }
        }
    }
}
