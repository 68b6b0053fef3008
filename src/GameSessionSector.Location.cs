using UnityEngine;

/// <summary>
/// Where the sector lies in the session's grid of sectors, and a place ships can come in.
/// </summary>
public partial class GameSessionSector
{
    /// <summary>
    /// The sector's coordinates in the session's grid of sectors.
    /// </summary>
    public Vector3Int Location;

    /// <summary>
    /// The place of one of the sector's spawners, picked at random; the entry position when it
    /// has none.
    /// </summary>
    public Vector3 RandomSpawnPoint
    {
        get
        {
            if (spawners.Count == 0)
            {
                return EntryPosition;
            }
            Gameplay.NPC.AI.Spawner spawner = spawners[Random.Range(0, spawners.Count)];
            return spawner != null ? spawner.transform.position : EntryPosition;
        }
    }
}
