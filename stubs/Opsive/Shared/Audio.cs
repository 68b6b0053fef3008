// Stand-in for the Opsive shared audio (Opsive.Shared.Audio): audio configs, clip infos and a manager module that keep what was set and record what was played; no sound.
namespace Opsive.Shared.Audio
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// The audio source a clip plays on.
    /// </summary>
    public class AudioSourceData
    {
        public AudioSource Source { get; set; }
    }

    /// <summary>
    /// What to play: the config, the clip's name and its values.
    /// </summary>
    public class AudioClipInfo
    {
        public AudioClipInfo()
        {
        }

        public AudioClipInfo(AudioConfig audioConfig, string fullName)
        {
            AudioConfig = audioConfig;
            FullName = fullName;
        }

        public AudioConfig AudioConfig { get; set; }
        public AudioSourceData AudioSourceData { get; set; }
        public string FullName { get; set; }
        public float Duration { get; set; } = -1f;
        public int AudioState { get; set; }
        public float Pitch { get; set; } = 1f;
        public float Volume { get; set; } = 1f;

        public AudioClipInfo Clone()
        {
            return (AudioClipInfo)MemberwiseClone();
        }
    }

    /// <summary>
    /// The result of playing a clip.
    /// </summary>
    public class PlayResult
    {
        public PlayResult()
        {
        }

        public PlayResult(float duration)
        {
            Duration = duration;
            NextPlayTime = duration;
        }

        public float Duration { get; set; }
        public float NextPlayTime { get; set; }
        public AudioSourceData AudioSourceData { get; set; }
    }

    /// <summary>
    /// A set of clips of which one is picked.
    /// </summary>
    [Serializable]
    public class AudioClipSet
    {
        [SerializeField] protected AudioClip[] m_AudioClips = new AudioClip[0];

        public AudioClip[] AudioClips { get => m_AudioClips; set => m_AudioClips = value ?? new AudioClip[0]; }

        public AudioClip GetAudioClip()
        {
            if (m_AudioClips.Length == 0)
            {
                return null;
            }
            var index = (int)Opsive.Shared.Utility.MathUtility.RandomFloat(0f, m_AudioClips.Length);
            return m_AudioClips[Math.Min(index, m_AudioClips.Length - 1)];
        }
    }

    /// <summary>
    /// How the manager treats a clip that is already playing.
    /// </summary>
    public enum MatchHistoryEntries
    {
        None,
        MatchSource,
        MatchSourceStopOnNewPlay,
        MatchSourcePlayerStopOnNewPlay,
    }

    /// <summary>
    /// The settings of a sound, and the history of what was played with it.
    /// </summary>
    public class AudioConfig : ScriptableObject
    {
        [SerializeField] protected int m_MaxEntries = 8;

        public int MaxEntries { get => m_MaxEntries; set => m_MaxEntries = value; }

        /// <summary>
        /// One played clip.
        /// </summary>
        public class AudioClipEntry
        {
            public AudioClipInfo AudioClipInfo { get; set; }
            public AudioSource Source { get; set; }
            public GameObject GameObject { get; set; }
            public bool IsLocalPlayer { get; set; }
            public bool Playing { get; set; } = true;

            public void StopPlaying()
            {
                Playing = false;
            }
        }

        /// <summary>
        /// An entry of the history.
        /// </summary>
        public class HistoryEntry
        {
            public AudioClipEntry AudioClipEntry { get; set; }
        }

        /// <summary>
        /// The clips played, in order.
        /// </summary>
        public class History
        {
            public List<HistoryEntry> Entries { get; } = new List<HistoryEntry>();
            public int MaxEntries { get; set; } = 8;

            public bool HasReachedMaxEntries(AudioClipInfo audioClipInfo, out PlayResult playResult)
            {
                playResult = new PlayResult(audioClipInfo != null ? audioClipInfo.Duration : 0f);
                var playing = 0;
                foreach (var entry in Entries)
                {
                    if (entry.AudioClipEntry.Playing)
                    {
                        ++playing;
                    }
                }
                return playing >= MaxEntries;
            }

            /// <summary>
            /// The index of a playing entry of the same clip, or -1.
            /// </summary>
            public int HasAPreviousEntry(AudioClipInfo audioClipInfo, out bool isLocalPlayer)
            {
                for (int i = Entries.Count - 1; i >= 0; --i)
                {
                    var entry = Entries[i].AudioClipEntry;
                    if (entry.Playing && audioClipInfo != null && entry.AudioClipInfo != null && entry.AudioClipInfo.FullName == audioClipInfo.FullName)
                    {
                        isLocalPlayer = entry.IsLocalPlayer;
                        return i;
                    }
                }
                isLocalPlayer = false;
                return -1;
            }

            public HistoryEntry Add(AudioClipInfo audioClipInfo, AudioSource source, GameObject gameObject)
            {
                var entry = new HistoryEntry { AudioClipEntry = new AudioClipEntry { AudioClipInfo = audioClipInfo, Source = source, GameObject = gameObject } };
                Entries.Add(entry);
                return entry;
            }

            /// <summary>
            /// Stops and removes the object's clips of the config; hands back the last source.
            /// </summary>
            public AudioSource RemoveAudio(GameObject gameObject, AudioConfig audioConfig)
            {
                AudioSource source = null;
                for (int i = Entries.Count - 1; i >= 0; --i)
                {
                    var entry = Entries[i].AudioClipEntry;
                    if (entry.GameObject == gameObject && (audioConfig == null || entry.AudioClipInfo?.AudioConfig == audioConfig))
                    {
                        entry.StopPlaying();
                        source = entry.Source;
                        Entries.RemoveAt(i);
                    }
                }
                return source;
            }
        }
    }

    /// <summary>
    /// A reusable pool of clip infos.
    /// </summary>
    public class AudioClipInfoPool
    {
        private readonly Stack<AudioClipInfo> m_Pool = new Stack<AudioClipInfo>();

        public AudioClipInfo GetObject()
        {
            return m_Pool.Count > 0 ? m_Pool.Pop() : new AudioClipInfo();
        }

        public void ReturnObject(AudioClipInfo audioClipInfo)
        {
            if (audioClipInfo != null)
            {
                m_Pool.Push(audioClipInfo);
            }
        }
    }

    /// <summary>
    /// Plays clips for the audio manager. Plain: a play is recorded in the history; no sound.
    /// </summary>
    public class AudioManagerModule : ScriptableObject
    {
        protected AudioConfig.History history = new AudioConfig.History();
        protected Dictionary<int, float> audioStatePitch = new Dictionary<int, float>();
        protected Dictionary<int, float> audioStateVolume = new Dictionary<int, float>();
        protected float maxVolume = 1f;
        protected float pitchUsedForEstimation = 1f;
        protected MatchHistoryEntries matchHistoryEntries = MatchHistoryEntries.None;
        protected AudioClipInfoPool audioClips = new AudioClipInfoPool();

        public virtual PlayResult PlayAudio(GameObject gameObject, AudioClipInfo audioClipInfo)
        {
            if (audioClipInfo == null)
            {
                return null;
            }
            var source = audioClipInfo.AudioSourceData?.Source;
            var duration = source != null && HasValidDuration(audioClipInfo, source.clip) ? audioClipInfo.Duration : 0f;
            var entry = EnqueueSource(audioClipInfo, source);
            if (entry != null)
            {
                entry.AudioClipEntry.GameObject = gameObject;
            }
            return new PlayResult(duration) { AudioSourceData = audioClipInfo.AudioSourceData };
        }

        public virtual PlayResult PlayAtPosition(GameObject gameObject, AudioClipInfo audioClipInfo, Vector3 position)
        {
            return PlayAudio(gameObject, audioClipInfo);
        }

        public virtual AudioSource Stop(GameObject gameObject, AudioConfig audioConfig)
        {
            return history.RemoveAudio(gameObject, audioConfig);
        }

        public virtual AudioSource Stop(GameObject gameObject, PlayResult playResult)
        {
            return playResult?.AudioSourceData?.Source;
        }

        protected virtual bool HasValidDuration(AudioClipInfo audioClipInfo, AudioClip audioClip)
        {
            return audioClipInfo != null && audioClipInfo.Duration > 0f;
        }

        protected virtual AudioConfig.HistoryEntry EnqueueSource(AudioClipInfo audioClipInfo, AudioSource source)
        {
            return history.Add(audioClipInfo, source, null);
        }
    }

    /// <summary>
    /// Mixer value conversions.
    /// </summary>
    public static class MixerUtility
    {
        /// <summary>
        /// Decibels to a linear gain (0 dB is 1).
        /// </summary>
        public static float ConvertDBToLinear(float db)
        {
            return (float)Math.Pow(10.0, db / 20.0);
        }

        public static float ConvertLinearToDB(float linear)
        {
            return linear <= 0f ? -80f : (float)(20.0 * Math.Log10(linear));
        }
    }
}
