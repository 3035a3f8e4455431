// Stand-in for Unity's UnityEngine: sound clips and sources (samples kept, nothing heard).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        // Interleaved: samples * channels floats.
        private float[] data;

        private AudioClip()
        {
        }

        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }

        public float length
        {
            get { return frequency > 0 ? (float)samples / frequency : 0f; }
        }

        /// <summary>
        /// A length of zero or less gives an empty clip here, where Unity throws. The stream
        /// argument is ignored.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.samples = lengthSamples;
            clip.channels = channels;
            clip.frequency = frequency;
            clip.data = new float[Math.Max(0, lengthSamples) * Math.Max(0, channels)];
            return clip;
        }

        // Copies data in from sample offsetSamples on (whatever goes past the end is dropped).
        public bool SetData(float[] data, int offsetSamples)
        {
            if (data == null || offsetSamples < 0)
            {
                return false;
            }
            int start = offsetSamples * channels;
            int count = Math.Min(data.Length, this.data.Length - start);
            if (count > 0)
            {
                Array.Copy(data, 0, this.data, start, count);
            }
            return true;
        }

        // Copies data out from sample offsetSamples on (past the end the rest of data is left as it is).
        public bool GetData(float[] data, int offsetSamples)
        {
            if (data == null || offsetSamples < 0)
            {
                return false;
            }
            int start = offsetSamples * channels;
            int count = Math.Min(data.Length, this.data.Length - start);
            if (count > 0)
            {
                Array.Copy(this.data, start, data, 0, count);
            }
            return true;
        }
    }

    public class AudioSource : Component
    {
        // Frames (at 50 a second) until the clips started last have ended; the player's tick counts down.
        internal int framesLeft;
        internal readonly List<AudioClip> played = new List<AudioClip>();

        public float volume { get; set; } = 1f;
        public float panStereo { get; set; }

        public bool isPlaying
        {
            get { return framesLeft > 0; }
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null)
            {
                PlayerHooks.Report("warning: PlayOneShot was called with a null AudioClip");
                return;
            }
            played.Add(clip);
            framesLeft = Math.Max(framesLeft, (int)Math.Ceiling(clip.length * 50.0));
            PlayerHooks.Report("play " + clip.name);
        }

        public void Stop()
        {
            framesLeft = 0;
        }
    }
}
