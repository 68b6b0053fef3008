using UnityEngine;

/// <summary>
/// Names the ship an object belongs to: the id set on the ship's root, found from any of its
/// children.
/// </summary>
public class ShipIdentifier : MonoBehaviour
{
    public string ShipId;

    /// <summary>
    /// The id of the ship the transform is part of; false when no ship with an id holds it.
    /// </summary>
    public static bool TryGetShipIdFromTransform(Transform transform, out string shipId)
    {
        var identifier = transform != null ? transform.GetComponentInParent<ShipIdentifier>() : null;
        shipId = identifier != null ? identifier.ShipId : null;
        return !string.IsNullOrEmpty(shipId);
    }

    /// <summary>
    /// The ship in the scene with the id; none when no ship has it.
    /// </summary>
    public static ShipIdentifier Find(string shipId)
    {
        if (string.IsNullOrEmpty(shipId))
            return null;

        foreach (var identifier in FindObjectsOfType<ShipIdentifier>())
        {
            if (identifier.ShipId == shipId)
                return identifier;
        }
        return null;
    }
}
