using UI.PersonalLoadout;
using UnityEngine;

public partial class EmoteDef : ILockableDataContainer
{
    [SerializeField] public LockableData lockable = new LockableData();

    /// <summary>
    /// A custom notice of how to unlock the emote; empty when the unlock rules say it.
    /// </summary>
    [SerializeField] public string LockedMethodText = string.Empty;

    /// <summary>
    /// How the emote is unlocked, asked about under the emote's own id.
    /// </summary>
    public LockableData Lockable
    {
        get
        {
            lockable ??= new LockableData();
            lockable.Guid = GUID;
            return lockable;
        }
    }

    public bool IsUnlockedForPlayer => Lockable.IsUnlockedForPlayer;

    /// <summary>
    /// The emote's own voice clip (the first of its custom voice); null when it has none.
    /// </summary>
    public AudioClip AudioClip => resource != null && resource.customVoice != null && resource.customVoice.Length > 0 ? resource.customVoice[0] : null;
}
