/*
 * The positions a kinetic ammo feeder moves through, including going to the barrel.
 */
namespace SYSALIN.Ship.Modules.Weapons.KineticPointDefense
{
    public enum KineticAmmoFeederState
    {
        Lowered,
        Lowering,
        Raised,
        Raising,
        NotUsed,
        GoingToBarrel,
        OnBarrel
    }
}
