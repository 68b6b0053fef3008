namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// The physics layers weapons shoot at; together they make WeaponProjectile.TARGET_MASK.
    /// </summary>
    public enum WeaponLayers
    {
        ShieldLayer = 10,
        HullLayer = 12,
        DamagableLayer = 13
    }
}
