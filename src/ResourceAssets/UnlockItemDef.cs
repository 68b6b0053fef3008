using System.Runtime.CompilerServices;
using SYSALIN.Ship.Object;
using SYSALIN.Client.UserData;
using UnityEngine;
using UnityEngine.Serialization;

namespace ResourceAssets
{
    [System.Serializable]
    public class UnlockItemDef : ResourceAssetDef<UnityEngine.Object>, IUnlockRequirementOptions
    {
        [UnityEngine.SerializeField] public UnlockOptions unlockOptions;
        /// <summary>
        /// New entries default to Common rarity.
        /// </summary>
        public RarityType rarity = RarityType.Common;
        
        public UnlockOptions UnlockOptions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => unlockOptions;
        }
    }
}
