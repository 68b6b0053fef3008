using System.Collections.Generic;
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
    /// Whether this is a sector of the route, the void between two, or one that may serve as
    /// either; a jump may turn it from one to the other.
    /// </summary>
    public SectorTypes SectorType = SectorTypes.Sector;

    /// <summary>
    /// The star the sector is built around.
    /// </summary>
    public OrbitObject Star => mainObject;

    /// <summary>
    /// The sector itself as a space object, carrying the modifiers that act on the whole sector:
    /// the object it is built around.
    /// </summary>
    public OrbitObject SpaceObject => mainObject;

    /// <summary>
    /// The objects of the sector that are not parts of another object in it.
    /// </summary>
    public IEnumerable<OrbitObject> GetMainObjects()
    {
        foreach (var orbitObject in spaceObjects)
        {
            if (orbitObject == null) continue;
            var parent = orbitObject.transform.parent;
            if (parent == null || parent.GetComponentInParent<OrbitObject>() == null)
            {
                yield return orbitObject;
            }
        }
    }

    /// <summary>
    /// The transform spawned objects are put under: the placed sector's root, or the scene root
    /// (null) while the sector is not placed.
    /// </summary>
    public Transform GetMainRoot()
    {
        return PlacedSector != null ? PlacedSector.transform : null;
    }

    /// <summary>
    /// The star system in the scene; null when there is none.
    /// </summary>
    public StarSystem GetStarSystem()
    {
        return Object.FindObjectOfType<StarSystem>();
    }
}
