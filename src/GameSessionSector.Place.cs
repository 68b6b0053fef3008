using System.Collections.Generic;
using ResourceAssets;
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

    /// <summary>
    /// The sector in the scene's world: where it was placed; null until it is opened.
    /// </summary>
    public PlacedSector world => PlacedSector;

    /// <summary>
    /// Whether the sector is in play: placed in the scene and switched on there.
    /// </summary>
    public bool IsActive => PlacedSector != null && PlacedSector.gameObject.activeInHierarchy;

    /// <summary>
    /// Whether the sector is placed and its definition has no asset still loading.
    /// </summary>
    public bool IsLoaded => PlacedSector != null && (Definition == null || !Definition.IsLoading);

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
    /// Whether the position is within the radius of a ship that no player flies, in the given
    /// sector (this one when none is given): inside a fight.
    /// </summary>
    public bool IsPositionInEncounter(GameSessionSector sector, Vector3 position, float radius)
    {
        var inSector = sector ?? this;
        foreach (var craft in inSector.spaceCraft)
        {
            if (craft == null || craft is PlayerControlledShip) continue;
            if ((craft.transform.position - position).sqrMagnitude <= radius * radius)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Puts an object made from the asset of the id into this sector at the pose, over the
    /// network when networked; null when the id names no object prefab.
    /// </summary>
    public OrbitObject SpawnCompoundAtPosition(GUIDUnion guid, Vector3 position, Quaternion rotation, bool networked)
    {
        var asset = GUIDUnion.GetAssetFromGUID(guid)?.Asset;
        var prefab = asset is Component component ? component.gameObject : asset as GameObject;
        if (prefab == null) return null;
        var spawned = networked
            ? Photon.Pun.PhotonNetwork.Instantiate(guid.ToResourceName(), position, rotation)
            : Object.Instantiate(prefab, position, rotation);
        var orbitObject = spawned != null ? spawned.GetComponent<OrbitObject>() : null;
        if (orbitObject != null)
        {
            AddOrbitObject(orbitObject);
        }
        return orbitObject;
    }

    /// <summary>
    /// The star system in the scene; null when there is none.
    /// </summary>
    public StarSystem GetStarSystem()
    {
        return Object.FindObjectOfType<StarSystem>();
    }
}
