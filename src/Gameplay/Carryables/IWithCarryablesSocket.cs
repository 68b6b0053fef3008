namespace Gameplay.Carryables
{
    /// <summary>
    /// Something that is, or holds, a carryables socket whose routes can be set.
    /// </summary>
    public interface IWithCarryablesSocket
    {
        SYSALIN.Ship.Hull.CarryablesSocket CarryablesSocket { get; }
    }
}
