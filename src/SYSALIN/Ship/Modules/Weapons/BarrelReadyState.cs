namespace SYSALIN.Ship.Modules.Weapons
{
    public enum BarrelReadyState
    {
        /// <summary>
        /// Ready is the only listed state that allows firing; the others give a reason it cannot
        /// fire.
        /// </summary>
        Ready,
        NotPrimed,
        MissingAmmo,
        MissingLockTarget,
        Unpowered, 
        Cooling,
        CannotShootYet,
        NoHeat,
        /// <summary>
        /// The barrel is cooling down; the same as Cooling.
        /// </summary>
        CoolDown = Cooling,
        /// <summary>
        /// The barrel has no energy; the same as Unpowered.
        /// </summary>
        NoEnergy = Unpowered
    }
}
