using UnityEngine;

public partial class EmoteVoicePlayer
{
    /// <summary>
    /// The voice clips used by emotes that have none of their own.
    /// </summary>
    public static readonly EmoteVoiceClips DEFAULT_VOICE = new EmoteVoiceClips();

    [SerializeField] public AudioSource voiceSource;

    public AudioClip[] _clips = new AudioClip[0];
    public int nextClipIndex;

    /// <summary>
    /// The clips played in turn by PlayNext; a new list starts from its first clip.
    /// </summary>
    public AudioClip[] clips
    {
        get => _clips;
        set
        {
            _clips = value;
            nextClipIndex = 0;
        }
    }

    /// <summary>
    /// Plays the next clip of the list on the voice source, starting over after the last.
    /// </summary>
    public void PlayNext()
    {
        if (_clips == null || _clips.Length == 0 || voiceSource == null)
            return;
        if (nextClipIndex >= _clips.Length)
            nextClipIndex = 0;
        voiceSource.clip = _clips[nextClipIndex++];
        voiceSource.Play();
    }

    public bool IsPlaying()
    {
        return voiceSource != null && voiceSource.isPlaying;
    }

    public void Stop()
    {
        if (voiceSource != null)
            voiceSource.Stop();
    }
}
