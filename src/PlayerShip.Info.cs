using System;

/// <summary>
/// PlayerShip's record of its own state, as reports read it.
/// </summary>
public partial class PlayerShip
{
    /// <summary>
    /// The ship's state as last recorded.
    /// </summary>
    [Serializable]
    public class ShipInfo
    {
        public float CurrentHitPoints;
    }

    public ShipInfo MyShipInfo = new ShipInfo();

    /// <summary>
    /// Where the ship was last hit, in world space.
    /// </summary>
    public UnityEngine.Vector3 LastImpactLocation;
}
