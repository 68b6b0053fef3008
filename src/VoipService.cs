/*
 * Static access point for the active IVoipService, plus helpers that convert between game players,
 * Photon room players and cloud IDs, which are Photon UserIds. SetService replaces Instance
 * without disposing the old service; Dispose disposes the current one and clears it.
 */
using System.Runtime.CompilerServices;
using PlayFab;
using Photon.Pun;
using Photon.Realtime;

public static partial class VoipService
{
    private static System.Action onInitialized;
    public static event System.Action OnInitialized
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        add
        {
            onInitialized += value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        remove
        {
            onInitialized -= value;
        }
    }
    
    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <value>The instance.</value>
    public static IVoipService Instance
    {
	    [MethodImpl(MethodImplOptions.NoInlining)]
	    get;
	    [MethodImpl(MethodImplOptions.NoInlining)]
	    set;
    }

    /// <summary>
    /// Sets the service.
    /// </summary>
    /// <param name="service">Service.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetService(IVoipService service) 
        => Instance = service;

    /// <summary>
    /// Dispose this instance.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Dispose() 
    { 
        // The service is disposed before the reference is cleared, so a later Instance?. call is
        // skipped.
        Instance?.Dispose();
	    Instance = null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Player CloudIDToPlayer(string cloudID)
    {
        if (PhotonNetwork.CurrentRoom != null)
        {
            // Linear scan over the current room's players that returns the first whose UserId
            // equals cloudID.
            foreach (var player in PhotonNetwork.CurrentRoom.Players.Values)
            {
                if (cloudID == player.UserId)
                {
                    return player;
                }
            }
        }

        // Null when there is no current room or no player matches.
        return null;
    }

    /// <summary>
    /// The Photon room player behind a game player; null when it has none.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Player PlayerToPhotonPlayer(SYSALIN.Game.Player.Player player)
        => player?.PhotonPlayer;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string PlayerToCloudID(SYSALIN.Game.Player.Player player)
    {
        if (player != null)
        {
            Player p = PlayerToPhotonPlayer(player);
            if (p != null)
            {
                return PlayerToCloudID(p);
            }
        }

        // A missing game player or Photon player gives an empty string rather than null.
        return System.String.Empty;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string PlayerToCloudID(Photon.Realtime.Player player)
    {
        if (player != null)
        {
            // Can be null when the Photon player has no UserId, unlike the empty string of the
            // missing-player case.
            return player.UserId;
        }

        return System.String.Empty;
    }
}
