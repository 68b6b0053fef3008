/*
 * Holds one co-op buddy's HUD state as observable values that a view binds to, seeded from the
 * Player in the constructor. Kick, voice-mute and unmute requests go out through three single-slot
 * callbacks: the view calls the Try methods, and whoever registered a callback acts on the player.
 * Dispose clears the three callbacks but leaves the observable values' listeners in place.
 */
using System;
using SYSALIN.Game.Player;
using UnityEngine;

/// <summary>
/// Stores all information about a co-op buddy
/// </summary>
[Serializable]
public class CoopBuddyData : SharedPlayerHUDData, IDisposable
{
    /// <summary>
    /// The view picks its state element by the member's name through ToString, so renaming a member
    /// changes which state is shown.
    /// </summary>
    public enum EPlayerStatus
    {
        outsideNoJetpack = -1,
        onShip = 0,
        EVA = 1,
        inCloneTube = 2,
        inHelm = 3,
        inTurret = 4,
        dead = 5,
        seated = 6
    }
    public Player player;
    public EventVariable<string> Name;
    public EventVariable<bool> ChatMuted;
    public EventVariable<EPlayerStatus> Status;
    public EventVariable<bool> CanBeKicked;
    public EventVariable<bool> MicrophoneMuted;
    /// <summary>
    /// This is the only value created at declaration. The constructor leaves it at the platform
    /// enum's default.
    /// </summary>
    public EventVariable<PlatformAbstractionLayer.Platform> PlatformChanged = new EventVariable<PlatformAbstractionLayer.Platform>();

    private Action<Player> kickCallback;
    private Action<Player> muteRequestCallback;
    private Action<Player> unmuteCallback;

    /// <summary>
    /// Each of these events holds one handler. Adding a different one logs a warning and replaces
    /// it, re-adding the same one is silent, and removing any handler, whichever it is, clears the
    /// slot.
    /// </summary>
    public event Action<Player> OnKickRequest
    {
        add
        {
            if (kickCallback != null && kickCallback != value)
                Debug.LogWarning("Trying to overwrite co-op buddy's kick callback without unregistering the previous one. This might create a flow issue.");
            kickCallback = value;
        }
        remove { kickCallback = null; }
    }

    public event Action<Player> OnMuteVoiceRequest
    {
        add
        {
            if (muteRequestCallback != null && muteRequestCallback != value)
                Debug.LogWarning("Trying to overwrite co-op buddy's mute callback without unregistering the previous one. This might create a flow issue.");
            muteRequestCallback = value;
        }
        remove { muteRequestCallback = null; }
    }

    public event Action<Player> OnUnmuteVoiceRequest
    {
        add
        {
            if (unmuteCallback != null && unmuteCallback != value)
                Debug.LogWarning("Trying to overwrite co-op buddy's unmute callback without unregistering the previous one. This might create a flow issue.");
            unmuteCallback = value;
        }
        remove { unmuteCallback = null; }
    }

    public CoopBuddyData(Player p) : base(p)
    {
        player = p;
        Name = new EventVariable<string> { value = p.Name };
        ChatMuted = new EventVariable<bool> { value = false };
        Status = new EventVariable<EPlayerStatus> { value = EPlayerStatus.onShip };
        // Seeded from p.LocalPlayerIsLeader; the view's ToggleKickAction overwrites it later.
        CanBeKicked = new EventVariable<bool> { value = p.LocalPlayerIsLeader };
        MicrophoneMuted = new EventVariable<bool> { value = p.IsMicrophoneMuted };
    }

    public void Dispose()
    {
        kickCallback = null;
        muteRequestCallback = null;
        unmuteCallback = null;
    }

    public void TryKickPlayer()
    {
        // With no callback registered, the request is dropped without notice.
        kickCallback?.Invoke(player);
    }

    public void TryMutePlayer()
    {
        muteRequestCallback?.Invoke(player);
    }

    public void TryUnmutePlayer()
    {
        unmuteCallback?.Invoke(player);
    }
}
