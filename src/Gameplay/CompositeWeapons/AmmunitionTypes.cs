/*
 * An extension test on ResourceType: small, medium and big ammo and missiles count as ammunition,
 * and every other resource type does not.
 */
using SYSALIN.Ship.Object;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// Which resources are ammunition that magazines load.
    /// </summary>
    public static class AmmunitionTypes
    {
        public static bool IsAmmunition(this ResourceType resourceType)
        {
            switch (resourceType)
            {
                case ResourceType.SmallAmmo:
                case ResourceType.MediumAmmo:
                case ResourceType.BigAmmo:
                case ResourceType.Missiles:
                    return true;
                default:
                    return false;
            }
        }
    }
}
