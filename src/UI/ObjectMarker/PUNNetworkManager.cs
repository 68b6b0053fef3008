using SYSALIN.Profile;

/// <summary>
/// The local player's side of the Photon session as the HUD reads it: the platform this
/// client plays on.
/// </summary>
public class PUNNetworkManager
{
    private static PUNNetworkManager _instance;

    public static PUNNetworkManager instance => _instance ??= new PUNNetworkManager();

    /// <summary>
    /// The platform of the local player's profile; Unknown before a profile is loaded.
    /// </summary>
    public PlatformAbstractionLayer.Platform currentPlatform =>
        PlayerProfile.Instance != null ? PlayerProfile.GetPlatform() : PlatformAbstractionLayer.Platform.Unknown;
}
