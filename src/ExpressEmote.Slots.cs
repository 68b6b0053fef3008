using System;

public partial class ExpressEmote
{
    /// <summary>
    /// The emote slots a remote emote falls back on when its GUID does not resolve.
    /// </summary>
    public IIndexedGUIDUnion[] Emotes = new IIndexedGUIDUnion[0];
    public IndexCounter EmoteIndex;

    /// <summary>
    /// The emote to express: setting it plays it (or queues it) so that starting the ability
    /// expresses it; setting none leaves the emote as it is.
    /// </summary>
    public Emote emote
    {
        get => toBePlayed != null ? toBePlayed : activeEmote;
        set
        {
            if (value != null)
                PlayEmote(value);
        }
    }

    /// <summary>
    /// Plays the emote and starts the ability; forced, the ability starts without its start checks.
    /// </summary>
    public void StartEmote(Emote emoteToStart, bool force)
    {
        if (emoteToStart == null)
            return;
        PlayEmote(emoteToStart);
        if (m_CharacterLocomotion != null)
            m_CharacterLocomotion.TryStartAbility(this, force, force);
    }

    /// <summary>
    /// Calls back each time an emote is played, with the emote and its variation.
    /// </summary>
    public void RegisterForAbilityStarted(Action<Emote, int> onPlayEmote)
    {
        OnPlayEmote += onPlayEmote;
    }
}
