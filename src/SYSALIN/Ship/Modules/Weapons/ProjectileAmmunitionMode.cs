namespace SYSALIN.Ship.Modules.Weapons
{
    public enum ProjectileAmmunitionMode
    {
        /// <summary>
        /// Ammunition is either pooled or assigned to sockets in order.
        /// </summary>
        PoolAmmunition,
        AssignSocketInOrder
    }
}
