namespace SYSALIN.Ship.Modules.Weapons
{
    public enum ProjectileAmmunitionMode
    {
        /// <summary>
        /// Ammunition is either pooled or assigned to sockets in order.
        /// </summary>
        PoolAmmunition,
        AssignSocketInOrder,

        /// <summary>
        /// One power cell in one socket feeds every barrel.
        /// </summary>
        PowerCell,

        /// <summary>
        /// One socket of the same ammunition feeds every barrel.
        /// </summary>
        Same
    }
}
