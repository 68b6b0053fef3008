using System;

namespace SYSALIN.Ship.Abilities
{
    /// <summary>
    /// The terminal ability that turns the asteroid scanner.
    /// </summary>
    [Serializable]
    public class RotateAsteroidScanner : ModuleAbility
    {
    }
}
