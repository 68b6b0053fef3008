using SYSALIN.Space;

public partial class PlayerShip
{
    /// <summary>
    /// The spacecraft this ship is.
    /// </summary>
    public SpaceCraft SpaceCraft => GetComponent<SpaceCraft>();
}
