namespace SYSALIN.Space
{
    /// <summary>
    /// A player in a suit outside a ship, flown as a small craft.
    /// </summary>
    public class SpaceCraftEVA : SpaceCraft
    {
    }
}
