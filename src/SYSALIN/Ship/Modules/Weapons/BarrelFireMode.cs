namespace SYSALIN.Ship.Modules.Weapons
{
    public enum BarrelFireMode
    {
        /// <summary>
        /// How multiple barrels fire.
        /// </summary>
        Simultaneous,
        Sequential,
        Alternating,

        /// <summary>
        /// The names the weapon feeders use: a salvo is every barrel at once, linear fire one
        /// barrel after another, continuous fire a steady stream while the trigger is held.
        /// </summary>
        SalvoFire = Simultaneous,
        LinearFire = Sequential,
        AlternatingFire = Alternating,
        ContinousFire = 3
    }
}
