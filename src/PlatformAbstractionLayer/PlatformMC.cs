using System.Threading.Tasks;

/// <summary>
/// The platform services the game reaches (store, friends, block lists). Active only while a
/// platform layer is installed; there is none offline, so the game runs without platform checks.
/// </summary>
public static class PlatformMC
{
    /// <summary>
    /// What a platform layer answers about other users.
    /// </summary>
    public interface IPlatformLayer
    {
        /// <summary>
        /// Whether the local user blocked the user with that PlayFab id on the given platform.
        /// </summary>
        Task<bool> IsUserBlocked(string playFabId, string vendor, string platformId);
    }

    /// <summary>
    /// The installed platform layer; null when there is none.
    /// </summary>
    public static IPlatformLayer PAL { get; private set; }

    public static bool Active => PAL != null;

    public static void Install(IPlatformLayer layer)
    {
        PAL = layer;
    }
}
