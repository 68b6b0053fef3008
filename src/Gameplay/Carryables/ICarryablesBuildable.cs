using System.Collections.Generic;

namespace Gameplay.Carryables
{
    /// <summary>
    /// A module that builds sockets onto itself.
    /// </summary>
    public interface ICarryablesBuildable
    {
        IEnumerable<SYSALIN.Ship.Hull.BuildSocket> builtSockets { get; }
    }
}
