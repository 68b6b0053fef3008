using System;

namespace SYSALIN.Ship.Abilities
{
    /// <summary>
    /// The terminal ability that turns the ship to face a planet.
    /// </summary>
    [Serializable]
    public class RotateToPlanet : ModuleAbility
    {
    }
}
