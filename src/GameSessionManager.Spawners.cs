using System.Collections.Generic;
using Gameplay.NPC.AI;
using Photon.Pun;

/// <summary>
/// GameSessionManager's spawners: each AI spawner is tied to a sector of the session, on every
/// client; one whose sector is gone waits among the orphans.
/// </summary>
public partial class GameSessionManager
{
    /// <summary>
    /// Spawners whose sector is gone; kept until a sector takes them again.
    /// </summary>
    public readonly List<Spawner> orphanedSpawners = new List<Spawner>();

    /// <summary>
    /// Makes the spawner one of the sector's spawners, taking it out of the orphans.
    /// </summary>
    public void AssignSpawnerToSector(Spawner spawner, GameSessionSector sector)
    {
        if (spawner == null || sector == null)
        {
            return;
        }

        orphanedSpawners.Remove(spawner);
        spawner.targetSector = sector;
        if (!sector.spawners.Contains(spawner))
        {
            sector.spawners.Add(spawner);
        }
    }

    /// <summary>
    /// Sends the assignment to every client through the manager's view of this id.
    /// </summary>
    public void RPC_AssignSpawnerToSector(int managerViewId, string sectorTag, int spawnerViewId)
    {
        var view = PhotonView.Find(managerViewId) ?? photonView;
        view.RPC(nameof(AssignSpawnerToSectorRPC), RpcTarget.All, sectorTag, spawnerViewId);
    }

    [PunRPC]
    public void AssignSpawnerToSectorRPC(string sectorTag, int spawnerViewId)
    {
        var spawnerView = PhotonView.Find(spawnerViewId);
        if (GameSession == null || spawnerView == null)
        {
            return;
        }

        foreach (var sector in GameSession.AvailableSectors.Values)
        {
            if (sector.GetSectorTag() == sectorTag)
            {
                AssignSpawnerToSector(spawnerView.GetComponent<Spawner>(), sector);
                return;
            }
        }
    }
}
