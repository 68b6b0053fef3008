namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// A socket wrapped around a carryable: the place a carryable provides for others.
    /// </summary>
    public class WrappedCarryablesSocket : CarryablesSocket
    {
    }
}
