using System.Collections.Generic;
using Gameplay.Damage;

namespace SYSALIN.Ship.Shield
{
    /// <summary>
    /// The damage types in the fixed order every client shares, so a type can travel as its
    /// index.
    /// </summary>
    public static class DamageTypes
    {
        public static readonly List<DamageType> DamageTypeList = new List<DamageType>();
    }
}
