/*
 * Orders carryable defs by the rarity of their object, breaking ties by the object's cost.
 */
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Objects;

namespace ResourceAssets
{
    using Rank = SYSALIN.Objects.CarryableObject.EnemyRarity;

    [System.Serializable]
    public partial class CarryableDef : PurchasableResourceAssetDef<CarryableObject>, IComparable<CarryableDef>
    {
        #region IComparable

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareTo(CarryableDef other)
        {
            Rank thisRank = resource.rarity;
            Rank otherRank = other.resource.rarity;
            // Both defs need a resource. Rarity is compared as enum values first, and cost decides
            // only when the ranks are equal. For example, two items of one rarity costing 50 and
            // 80 sort the 50 first.
            if (thisRank != otherRank)
                return thisRank.CompareTo(otherRank);
            else
            {
                return resource.cost.CompareTo(other.resource.cost);
            }
        }

        #endregion
    }
}
