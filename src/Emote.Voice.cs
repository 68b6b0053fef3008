using UnityEngine;

public partial class Emote
{
    /// <summary>
    /// Which part of the character the emote drives.
    /// </summary>
    public EmoteType type;

    /// <summary>
    /// A looping emote may be played again over itself.
    /// </summary>
    public bool IsLooping;

    /// <summary>
    /// The emote's own voice clips; when empty the default voice list is used.
    /// </summary>
    public AudioClip[] customVoice = new AudioClip[0];
}
