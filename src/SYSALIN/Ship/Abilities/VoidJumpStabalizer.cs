using System;

namespace SYSALIN.Ship.Abilities
{
    /// <summary>
    /// The terminal ability that steadies the ship during a void jump.
    /// </summary>
    [Serializable]
    public class VoidJumpStabalizer : ModuleAbility
    {
    }
}
