using System.Collections.Generic;
using SYSALIN.Objects;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A carryable that can be mined: the elements (by atomic number) it is made of.
    /// </summary>
    public class Mineable : CarryableObject
    {
        public List<ushort> Composition = new List<ushort>();
    }
}
