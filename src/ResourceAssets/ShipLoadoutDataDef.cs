/*
 * Describes a ship loadout entry whose ship context info and ship GUID both live inside
 * LoadoutContextInfo. The presentable ContextInfo property reads and writes that inner ship
 * context, and defs order by ship rarity.
 */
using System;
using System.Runtime.CompilerServices;
using Client.Player.Interactions;
using SYSALIN.UI.MainMenu;
using SYSALIN.Ship.Object;

namespace ResourceAssets
{
    [Serializable]
    public partial class ShipLoadoutDataDef : ResourceAssetDef<ShipLoadoutData>, IPresentableResourceAsset, IComparable<ShipLoadoutDataDef>
    {
        /// <summary>
        /// All ship data is read through this object, so the properties below throw
        /// NullReferenceException if it is null.
        /// </summary>
        public ShipLoadoutContextInfo LoadoutContextInfo = new ShipLoadoutContextInfo();
        public ContextInfo ShipContextInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => LoadoutContextInfo.ShipContextInfo;
        }
        
        public GUIDUnion ShipGuid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => LoadoutContextInfo.ShipGuid;
        }

        public bool DisplayAsFirstItem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => false;
        }

        public IResourceAssetContextInfo ContextInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => ShipContextInfo;
            // Writing replaces the ship context inside LoadoutContextInfo; a value of any other
            // type throws InvalidCastException.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => LoadoutContextInfo.ShipContextInfo = (ContextInfo)value;
        }
        
        /// <summary>
        /// Higher rarity sorts first; equal rarities compare as equal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareTo(ShipLoadoutDataDef other)
        {
            // Example: a higher Rarity against a lower one gives -1, so the rarer ship sorts
            // first; swapped, it gives 1, and equal rarities give 0.
            if (LoadoutContextInfo.ShipContextInfo.Rarity > other.LoadoutContextInfo.ShipContextInfo.Rarity)
            {
                return -1;
            }

            return LoadoutContextInfo.ShipContextInfo.Rarity < other.LoadoutContextInfo.ShipContextInfo.Rarity ? 1 : 0;
        }
    }
}
