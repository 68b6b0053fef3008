using UnityEngine;

/// <summary>
/// The world the local player is in: the ship object they belong to.
/// </summary>
public class PlanetDataManager
{
    public ShipObject shipObject = new ShipObject();

    /// <summary>
    /// The player's ship as a scene object.
    /// </summary>
    public class ShipObject
    {
        /// <summary>
        /// The ship's transform; null while there is no ship.
        /// </summary>
        public Transform TransformObject;
    }
}
