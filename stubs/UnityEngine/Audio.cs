// Stand-in for the Unity engine's AudioSource and AudioListener: nothing is heard. A source keeps
// its state (clip, playing, paused, volume, loop, time) and its time advances with the frame loop;
// a one-shot clip stops at its end, a looping one wraps.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

    public class AudioSource : Behaviour
    {
        static readonly List<AudioSource> sources = new List<AudioSource>();
        bool playing, paused;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public float dopplerLevel { get; set; } = 1f;
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public AudioRolloffMode rolloffMode { get; set; }
        public float time { get; set; }
        public bool isPlaying => playing && !paused && enabled && gameObject.activeInHierarchy;

        public void Play()
        {
            if (clip == null) return;
            if (!paused) time = 0f;
            playing = true; paused = false;
            if (!sources.Contains(this)) sources.Add(this);
        }
        public void Pause() { if (playing) paused = true; }
        public void UnPause() => paused = false;
        public void Stop() { playing = paused = false; time = 0f; }
        /// <summary>
        /// Does nothing in this stub, so the clip is not tracked or timed; Unity plays it once
        /// alongside whatever the source is playing.
        /// </summary>
        public void PlayOneShot(AudioClip c) { }

        internal static void TickAll(float dt)
        {
            foreach (AudioSource s in sources.ToArray())
            {
                if (s.destroyed) { sources.Remove(s); continue; }
                if (!s.isPlaying || s.clip == null) continue;
                s.time += dt * s.pitch;
                if (s.time < s.clip.length) continue;
                if (s.loop && s.clip.length > 0f) s.time %= s.clip.length;
                else s.Stop();
            }
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
