/*
 * String keys for weapon and ammunition stat modifiers, kept in one place so that every reader and
 * writer of a modifier uses the same name. Each value equals its constant's name.
 */
namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// Names of the stats that weapon parts and profile upgrades modify.
    /// </summary>
    public static class CommonModifierNames
    {
        public const string WeaponReloadDurationMultiplier = "WeaponReloadDurationMultiplier";
        public const string WeaponAmmunitionReloadPerSecondMultiplier = "WeaponAmmunitionReloadPerSecondMultiplier";
        public const string WeaponActiveReloadThresholdMultiplier = "WeaponActiveReloadThresholdMultiplier";
        public const string AmmunitionConsumptionEfficiency = "AmmunitionConsumptionEfficiency";
        public const string AmmunitionConsumedPerShot = "AmmunitionConsumedPerShot";
        public const string Ammunition = "Ammunition";
        public const string WeaponHeatMultiplier = "WeaponHeatMultiplier";
        public const string WeaponHeatDissipationMultiplier = "WeaponHeatDissipationMultiplier";
    }
}
