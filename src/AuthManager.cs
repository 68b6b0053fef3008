using PlatformAbstractionLayer;

/// <summary>
/// The sign-in: which platform the player signed in through, and whether a platform layer is
/// installed (none offline, see PlatformMC).
/// </summary>
public class AuthManager
{
    public static readonly AuthManager Instance = new AuthManager();

    public static bool hasPlatformService => PlatformMC.Active;

    public Platform platformName;
}
