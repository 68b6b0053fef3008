/*
 * Keeps game DLC defs with their context info. It answers whether a DLC is owned by scanning the
 * owned-item list held by the DLC data manager.
 */
using System.Runtime.CompilerServices;
using Client.Player.Interactions;
using SYSALIN;

namespace ResourceAssets
{
    [UnityEngine.CreateAssetMenu(menuName = "CG/Containers/GameDLCContainer",fileName = "GameDLCContainer")]
    public class GameDLCContainer : ResourceAssetContainer<GameDLCContainer, GameDLC, GameDLCDef>, IContextInfoDataContainer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsUnlocked(GUIDUnion guid)
        {
            foreach (var vGameDLCItem in DLCDataManager.Instance.DLCUnlockValues.Data.ownedDLCItem)
            {
                // The GUID is redirected to a DLC tag before the item ids are compared. The first
                // match returns true, and an empty owned list returns false.
                if (vGameDLCItem.ItemID == guid.Redirect(default(DLCTag)))
                    return true;
            }
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IResourceAssetContextInfo GetContext(GUIDUnion guid) => Get(guid).ContextInfo;
    }
    [System.Serializable]
    public class GameDLCDef : ResourceAssetDef<GameDLC>, IPresentableResourceAsset
    {
        [UnityEngine.SerializeField] public ContextInfo contextInfo;
        public bool DisplayAsFirstItem => false;
        public IResourceAssetContextInfo ContextInfo
        {
            get => contextInfo;
            // Storing a context info that is not a ContextInfo throws InvalidCastException on the
            // cast.
            set => contextInfo = (ContextInfo)value;
        }
    }
}
