using SYSALIN.Space;

namespace Gameplay.Ship.Torpedoes
{
    /// <summary>
    /// A torpedo: a heavy projectile that point defense can shoot down like any other, and whose
    /// strike switches the point defense's feeder to torpedo rounds.
    /// </summary>
    public class TorpedoController : LegacyWeaponProjectile
    {
    }
}
