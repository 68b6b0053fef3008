namespace Gameplay
{
    /// <summary>
    /// The kinds of stat a stat collection holds; a stat is registered and looked up by this
    /// value cast to int.
    /// </summary>
    public enum StatType
    {
        HullPoints,
        ShieldPoints,
        ShieldPointsAbsorbed,
        FighterPoints,
        MovementSpeedMod,
        PlayerTorqueMod,
        CooldownRateMod,
        ResourceRegenRate,
        TimeToClime,
        ExhaustionChargeTimeLimit,
        SmallHopeTime,
        GrantedHopeTime,
        DamageTakenMod,
        MaxEquippableStatSlots,
        Damage,
        Accuracy,
        Range,
        FireRate,
        ProjectileSpeed,
        WeaponDamage,
        WeaponProximity,
        WeaponSpeed,
        Double,
        RotationSpeed,
        DamageAngle,
        DamageDealtMod
    }
}
