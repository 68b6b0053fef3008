namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// A carryables socket that is part of a ship module (such as the ammo sockets of a weapon's
    /// magazine) rather than of the hull; the module's context info follows what it holds.
    /// </summary>
    public class ModuleCarryableSocket : CarryablesSocket
    {
    }
}
