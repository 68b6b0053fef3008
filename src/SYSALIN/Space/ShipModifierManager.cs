namespace SYSALIN.Space
{
    /// <summary>
    /// The ship-wide values that systems modify, such as silent mode's cut of the ship's scan
    /// signature.
    /// </summary>
    public class ShipModifierManager
    {
        public readonly ShipModifierChannel silentMode = new ShipModifierChannel();
    }
}
