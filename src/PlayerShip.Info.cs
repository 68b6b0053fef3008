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
    /// How the ship was generated: the radius of the area around it kept active.
    /// </summary>
    [Serializable]
    public class GenerationProperties
    {
        public float activeAreaRadius;
    }

    public GenerationProperties ShipGenerationProperties = new GenerationProperties();

    /// <summary>
    /// Whether no player character is aboard: none rides anywhere under the ship.
    /// </summary>
    public bool HasNoCrew => GetComponentsInChildren<SYSALIN.Game.Player.Player>(true).Length == 0;

    /// <summary>
    /// Where the ship was last hit, in world space.
    /// </summary>
    public UnityEngine.Vector3 LastImpactLocation;
}
