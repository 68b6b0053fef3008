// Stand-in for the Unity engine's audio module (UnityEngine.AudioModule, UnityEngine.Audio): sources, clips and mixers that keep their settings and play state; no sound.
using System;
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }
    public enum AudioVelocityUpdateMode { Auto = 0, Fixed = 1, Dynamic = 2 }
    public enum AudioDataLoadState { Unloaded = 0, Loading = 1, Loaded = 2, Failed = 3 }
    public enum AudioClipLoadType { DecompressOnLoad = 0, CompressedInMemory = 1, Streaming = 2 }
    public enum AudioSpeakerMode { Mono = 1, Stereo = 2, Quad = 3, Surround = 4, Mode5point1 = 5, Mode7point1 = 6, Prologic = 7 }

    /// <summary>A clip of sound: its length and samples kept in memory.</summary>
    public sealed class AudioClip : Object
    {
        private float[] _samples = new float[0];

        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;
        public float length => frequency > 0 ? (float)samples / frequency : 0f;
        public AudioClipLoadType loadType { get; set; }
        /// <summary>
        /// loadState is always Loaded here, and LoadAudioData and UnloadAudioData change nothing.
        /// In Unity the state follows the actual loading of the clip's data.
        /// </summary>
        public AudioDataLoadState loadState => AudioDataLoadState.Loaded;
        public bool preloadAudioData { get; set; } = true;
        public bool loadInBackground { get; set; }
        public bool LoadAudioData() => true;
        public bool UnloadAudioData() => true;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, _samples = new float[lengthSamples * channels] };
        }

        public bool GetData(float[] data, int offsetSamples)
        {
            Array.Copy(_samples, offsetSamples * channels, data, 0, Math.Max(0, Math.Min(data.Length, _samples.Length - offsetSamples * channels)));
            return true;
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            Array.Copy(data, 0, _samples, offsetSamples * channels, Math.Max(0, Math.Min(data.Length, _samples.Length - offsetSamples * channels)));
            return true;
        }
    }

    /// <summary>A source: clip, settings and play state kept; time does not advance (no mixer runs).</summary>
    public class AudioSource : Behaviour
    {
        private bool _playing;
        private bool _paused;

        public AudioClip clip { get; set; }
        public AudioMixerGroup outputAudioMixerGroup { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool mute { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public float panStereo { get; set; }
        public float reverbZoneMix { get; set; } = 1f;
        public float dopplerLevel { get; set; } = 1f;
        public float spread { get; set; }
        public int priority { get; set; } = 128;
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public AudioRolloffMode rolloffMode { get; set; }
        public bool bypassEffects { get; set; }
        public bool bypassListenerEffects { get; set; }
        public bool bypassReverbZones { get; set; }
        public bool ignoreListenerPause { get; set; }
        public bool ignoreListenerVolume { get; set; }
        public bool spatialize { get; set; }
        /// <summary>
        /// time and timeSamples never advance while playing in this stub. In Unity they follow
        /// playback.
        /// </summary>
        public float time { get; set; }
        public int timeSamples { get; set; }
        public bool isPlaying => _playing && !_paused;
        public bool isVirtual => false;
        public int lastPlayedOneShotCount { get; private set; }

        public void Play()
        {
            _playing = true;
            _paused = false;
            time = 0f;
        }

        /// <summary>
        /// The delay and schedule arguments are ignored, so playback starts at once. Unity starts
        /// it after the delay or at the given DSP time.
        /// </summary>
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) => Play();
        public void PlayScheduled(double time) => Play();
        public void SetScheduledStartTime(double time) { }
        public void SetScheduledEndTime(double time) { }

        public void Stop()
        {
            _playing = false;
            _paused = false;
            time = 0f;
        }

        public void Pause() => _paused = true;
        public void UnPause() => _paused = false;

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        public void PlayOneShot(AudioClip clip, float volumeScale) => lastPlayedOneShotCount++;
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
        public void SetCustomCurve(AudioSourceCurveType type, AnimationCurve curve) { }
        public AnimationCurve GetCustomCurve(AudioSourceCurveType type) => AnimationCurve.Linear(0f, 1f, 1f, 0f);
        /// <summary>
        /// Both fill the array with zeros. Unity writes the samples or spectrum that is currently
        /// playing.
        /// </summary>
        public void GetOutputData(float[] samples, int channel) => Array.Clear(samples, 0, samples.Length);
        public void GetSpectrumData(float[] samples, int channel, FFTWindow window) => Array.Clear(samples, 0, samples.Length);
    }

    public enum AudioSourceCurveType { CustomRolloff = 0, SpatialBlend = 1, ReverbZoneMix = 2, Spread = 3 }
    public enum FFTWindow { Rectangular, Triangle, Hamming, Hanning, Blackman, BlackmanHarris }

    /// <summary>The listener; the global volume and pause are kept.</summary>
    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
        public AudioVelocityUpdateMode velocityUpdateMode { get; set; }
        public static void GetOutputData(float[] samples, int channel) => Array.Clear(samples, 0, samples.Length);
        public static void GetSpectrumData(float[] samples, int channel, FFTWindow window) => Array.Clear(samples, 0, samples.Length);
    }

    public struct AudioConfiguration
    {
        public AudioSpeakerMode speakerMode;
        public int dspBufferSize;
        public int sampleRate;
        public int numRealVoices;
        public int numVirtualVoices;
    }

    /// <summary>Audio output settings, kept.</summary>
    public sealed class AudioSettings
    {
        private static AudioConfiguration _config = new AudioConfiguration { speakerMode = AudioSpeakerMode.Stereo, dspBufferSize = 1024, sampleRate = 48000, numRealVoices = 32, numVirtualVoices = 512 };

        public delegate void AudioConfigurationChangeHandler(bool deviceWasChanged);

        public static event AudioConfigurationChangeHandler OnAudioConfigurationChanged;
        public static AudioSpeakerMode driverCapabilities => AudioSpeakerMode.Stereo;
        public static AudioSpeakerMode speakerMode { get => _config.speakerMode; set => _config.speakerMode = value; }
        public static int outputSampleRate { get => _config.sampleRate; set => _config.sampleRate = value; }
        /// <summary>
        /// dspTime follows Time.time here. Unity reads it from the audio system's own clock.
        /// </summary>
        public static double dspTime => Time.time;
        public static AudioConfiguration GetConfiguration() => _config;

        public static bool Reset(AudioConfiguration config)
        {
            _config = config;
            OnAudioConfigurationChanged?.Invoke(false);
            return true;
        }

        public static void GetDSPBufferSize(out int bufferLength, out int numBuffers)
        {
            bufferLength = _config.dspBufferSize;
            numBuffers = 4;
        }
    }

    public class AudioReverbZone : Behaviour
    {
        public float minDistance { get; set; } = 10f;
        public float maxDistance { get; set; } = 15f;
    }

    public class AudioLowPassFilter : Behaviour
    {
        public float cutoffFrequency { get; set; } = 5000f;
    }

    public class AudioHighPassFilter : Behaviour
    {
        public float cutoffFrequency { get; set; } = 5000f;
    }
}

namespace UnityEngine.Audio
{
    /// <summary>A mixer: exposed parameters kept by name.</summary>
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> _params = new Dictionary<string, float>();
        private readonly List<AudioMixerGroup> _groups = new List<AudioMixerGroup>();
        public AudioMixerGroup outputAudioMixerGroup { get; set; }
        public AudioMixerUpdateMode updateMode { get; set; }

        /// <summary>
        /// SetFloat accepts any name and returns true, and GetFloat returns false until a name has
        /// been set. In Unity only parameters exposed on the mixer asset are found.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            _params[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => _params.TryGetValue(name, out value);
        public bool ClearFloat(string name) => _params.Remove(name);

        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            if (_groups.Count == 0) _groups.Add(new AudioMixerGroup { name = "Master", audioMixer = this });
            return _groups.FindAll(g => g.name != null && g.name.Contains(subPath ?? string.Empty)).ToArray();
        }

        /// <summary>
        /// FindSnapshot always returns a new snapshot here, while Unity returns null for a name the
        /// mixer lacks. Snapshot transitions do nothing in this stub.
        /// </summary>
        public AudioMixerSnapshot FindSnapshot(string name) => new AudioMixerSnapshot { name = name, audioMixer = this };
        public void TransitionToSnapshots(AudioMixerSnapshot[] snapshots, float[] weights, float timeToReach) { }
    }

    public enum AudioMixerUpdateMode { Normal = 0, UnscaledTime = 1 }

    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer { get; internal set; }
    }

    public class AudioMixerSnapshot : Object
    {
        public AudioMixer audioMixer { get; internal set; }
        public void TransitionTo(float timeToReach) { }
    }
}
