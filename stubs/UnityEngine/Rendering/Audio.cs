// Stand-in for UnityEngine audio (engine stand-in, not Unity): sources keep their settings and play for the clip's length of game time, silently.
using System;
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        internal AudioMixer() { }

        /// <summary>
        /// Unity returns false for a parameter the mixer does not expose. This stub stores any name
        /// and always returns true, and GetFloat finds only names set here before.
        /// </summary>
        public bool SetFloat(string name, float value) { parameters[name] = value; return true; }

        public bool GetFloat(string name, out float value) { return parameters.TryGetValue(name, out value); }
    }

    public class AudioMixerGroup : Object
    {
        internal AudioMixerGroup() { }

        public AudioMixer audioMixer { get; internal set; }
    }
}

namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

    public enum AudioSourceCurveType { CustomRolloff = 0, SpatialBlend = 1, ReverbZoneMix = 2, Spread = 3 }

    public sealed class AudioClip : Object
    {
        internal AudioClip() { }

        public int samples { get; private set; }

        public int channels { get; private set; } = 1;

        public int frequency { get; private set; } = 44100;

        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
        }
    }

    public sealed class AudioSource : Behaviour
    {
        // Playback as game-time marks: the clip's position is worked out from Time.time when asked.
        [NonSerialized] bool playing, paused;
        [NonSerialized] float startTime, pausedAt;
        [NonSerialized] float oneShotEnd = float.MinValue;
        [NonSerialized] Dictionary<AudioSourceCurveType, AnimationCurve> curves = new Dictionary<AudioSourceCurveType, AnimationCurve>();

        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public bool mute { get; set; }

        public bool loop { get; set; }

        public float pitch { get; set; } = 1f;

        public bool playOnAwake { get; set; } = true;

        public float spatialBlend { get; set; }

        public bool spatialize { get; set; }

        public float minDistance { get; set; } = 1f;

        public float maxDistance { get; set; } = 500f;

        public AudioRolloffMode rolloffMode { get; set; } = AudioRolloffMode.Logarithmic;

        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }

        float Length { get { return clip != null ? clip.length : 0f; } }

        /// <summary>
        /// Clip seconds pass at |pitch| per game second, so with pitch 2 and 1.5 s since startTime,
        /// Elapsed is 3. Unity plays a clip backwards at a negative pitch, but here it still moves
        /// forward. During a PlayDelayed wait, Elapsed is negative.
        /// </summary>
        float Elapsed { get { return ((paused ? pausedAt : Time.time) - startTime) * Mathf.Abs(pitch); } }

        public bool isPlaying
        {
            get
            {
                if (!isActiveAndEnabled) return false;
                if (Time.time < oneShotEnd) return true;
                if (!playing || paused) return false;
                if (loop && Length > 0f) return true;
                return Elapsed < Length;
            }
        }

        public float time
        {
            get
            {
                if (!playing || Length <= 0f) return 0f;
                float t = Mathf.Max(0f, Elapsed);
                return loop ? t % Length : Mathf.Min(t, Length);
            }
            set
            {
                float now = paused ? pausedAt : Time.time;
                startTime = now - value / Mathf.Max(0.0001f, Mathf.Abs(pitch));
            }
        }

        public void Play() { PlayDelayed(0f); }

        // The delay is in samples at 44.1 kHz, as the engine reads it.
        public void Play(ulong delay) { PlayDelayed(delay / 44100f); }

        public void PlayDelayed(float delay)
        {
            playing = true;
            paused = false;
            startTime = Time.time + delay;
        }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null) oneShotEnd = Mathf.Max(oneShotEnd, Time.time + clip.length);
        }

        public void Stop()
        {
            playing = paused = false;
            oneShotEnd = float.MinValue;
        }

        public void Pause()
        {
            if (!playing || paused) return;
            paused = true;
            pausedAt = Time.time;
        }

        public void UnPause()
        {
            if (!paused) return;
            startTime += Time.time - pausedAt;
            paused = false;
        }

        public void SetCustomCurve(AudioSourceCurveType type, AnimationCurve curve) { curves[type] = curve; }

        public AnimationCurve GetCustomCurve(AudioSourceCurveType type) { return curves.TryGetValue(type, out AnimationCurve c) ? c : null; }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;

        public static bool pause { get; set; }
    }
}
