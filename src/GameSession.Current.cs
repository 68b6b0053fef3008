using System;
using Photon.Pun;
using RSG;
using SYSALIN.Client;
using SYSALIN.Game.Player;
using SYSALIN.Profile;
using SYSALIN.Space;

/// <summary>
/// GameSession as the running game reaches it: the session being played, its local player,
/// where it is, the sectors its objects belong to and what it keeps for the tally screen.
/// </summary>
public partial class GameSession
{
    /// <summary>
    /// The session being played; null outside a game.
    /// </summary>
    public static GameSession Instance => ClientState.GameSession;

    public static GameSession instance => Instance;

    /// <summary>
    /// The local player of the running game.
    /// </summary>
    public static LocalPlayer Player => LocalPlayer.Instance;

    public static implicit operator bool(GameSession session) => session != null;

    /// <summary>
    /// The name of the sector being played.
    /// </summary>
    public string Location => ActiveSector?.SectorName;

    /// <summary>
    /// The id of this session.
    /// </summary>
    public string GUID => GameSessionID;

    /// <summary>
    /// The sector the local player is in.
    /// </summary>
    public GameSessionSector playerSector => ActiveSector;

    /// <summary>
    /// Whether other players can be in the session: connected to a room that is not offline.
    /// </summary>
    public bool IsMultiplayer => PhotonNetwork.InRoom && !PhotonNetwork.OfflineMode;

    /// <summary>
    /// The reward the finished quest gave, shown on the tally screen; null when none.
    /// </summary>
    [NonSerialized]
    public object QuestBasedReward;

    /// <summary>
    /// Resolved when the tally screen is to be loaded.
    /// </summary>
    [NonSerialized]
    public Promise<bool> TallyScreenLoading = new Promise<bool>();

    /// <summary>
    /// The sector an object in space belongs to. The sectors are not laid out in one space: what
    /// is in space is in the sector being played.
    /// </summary>
    public GameSessionSector GetClosestSectorFor(OrbitObject orbitObject)
    {
        return orbitObject != null ? ActiveSector : null;
    }

    public void RegisterToSector(OrbitObject orbitObject)
    {
        GetClosestSectorFor(orbitObject)?.AddOrbitObject(orbitObject);
    }

    public void DeregisterFromSector(OrbitObject orbitObject)
    {
        if (orbitObject != null && orbitObject.sector != null)
        {
            orbitObject.sector.RemoveOrbitObject(orbitObject);
        }
    }

    /// <summary>
    /// Hands the session's preserved state back to the local save, so a later start resumes it.
    /// </summary>
    public void ReturnPreservedGameSessionData()
    {
        PlayerProfileLocalSave.SavePreservedSession(GetPreservedState());
    }
}
