using SYSALIN.Space;
using UnityEngine;

/// <summary>
/// GameSessionSector in the scene: where it was placed, its spawn grid, its star and the star
/// system it belongs to.
/// </summary>
public partial class GameSessionSector
{
    /// <summary>
    /// The sector's root in the scene; null until the sector has been opened.
    /// </summary>
    public PlacedSector PlacedSector;

    public readonly SectorGrid Grid = new SectorGrid();

    /// <summary>
    /// The star the sector is built around.
    /// </summary>
    public OrbitObject Star => mainObject;

    /// <summary>
    /// The star system in the scene; null when there is none.
    /// </summary>
    public StarSystem GetStarSystem()
    {
        return Object.FindObjectOfType<StarSystem>();
    }
}
