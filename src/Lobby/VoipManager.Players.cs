using System;
using SYSALIN.Utils;

/// <summary>
/// VoipManager's view of the other players: the platform each plays on, and who is speaking.
/// </summary>
public partial class VoipManager
{
    /// <summary>
    /// Raised with a player's cloud id when they start (true) or stop (false) speaking; it
    /// hands on the voice chat's own speech reports.
    /// </summary>
    public event Action<string, bool> OnPlayerSpeak
    {
        add => VivoxManager.OnSpeechDetectedEvent += value;
        remove => VivoxManager.OnSpeechDetectedEvent -= value;
    }

    /// <summary>
    /// The platform the player plays on, as their "Platform" property names it (a platform
    /// value or its name); Unknown when they sent none.
    /// </summary>
    public PlatformAbstractionLayer.Platform Platform(Photon.Realtime.Player player)
    {
        object raw = player?.CustomProperties[ClientNetwork.PlatformProperty];
        switch (raw)
        {
            case PlatformAbstractionLayer.Platform platform:
                return platform;
            case int number:
                return (PlatformAbstractionLayer.Platform)number;
            case string name when Enum.TryParse(name, true, out PlatformAbstractionLayer.Platform named):
                return named;
            default:
                return PlatformAbstractionLayer.Platform.Unknown;
        }
    }
}
