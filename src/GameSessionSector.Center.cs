using UnityEngine;

public partial class GameSessionSector
{
    /// <summary>
    /// The centre of the sector in the scene: where its root was placed; the origin until it is
    /// opened.
    /// </summary>
    public Vector3 SectorCenter => PlacedSector != null ? PlacedSector.transform.position : Vector3.zero;
}
