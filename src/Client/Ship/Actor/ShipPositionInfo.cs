using UnityEngine;

namespace Client.Ship.Actor
{
    /// <summary>
    /// A place on a ship part that a build box builds at: the part (a hull, or another ship part)
    /// and the position on it.
    /// </summary>
    public class ShipPositionInfo
    {
        public object Part;
        public Vector3 Position;

        public ShipPositionInfo(object part, Vector3 position)
        {
            Part = part;
            Position = position;
        }
    }

    /// <summary>
    /// Which build box targets stand at a place in the ship (a hull, a place on a part, a scene
    /// object), as against a target with no place.
    /// </summary>
    public static class BuildBoxTargetExtensions
    {
        public static bool IsTransform(this object target)
        {
            return target is SYSALIN.Ship.Hull.Hull
                   || target is ShipPositionInfo
                   || target is Component
                   || target is GameObject;
        }
    }
}
