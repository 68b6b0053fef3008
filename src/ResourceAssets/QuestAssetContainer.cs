/*
 * Holds the quest defs and reports the unlock category set on the asset. It finds defs either by
 * GUID, returning their context info, or by the QuestAsset they wrap; both lookups scan Assets in
 * order and stop at the first match.
 */
using System.Runtime.CompilerServices;
using Gameplay.Quests;
using UnityEngine;

namespace ResourceAssets
{
    [CreateAssetMenu(fileName = "QuestAssetContainer", menuName = "CG/Containers/QuestAssetContainer")]
    public class QuestAssetContainer : ResourceAssetContainer<QuestAssetContainer, QuestAsset, QuestAssetDef>, IUnlockableDataContainer, IContextInfoDataContainer
    {
        [SerializeField] public IUnlockableDataContainer.EUnlockCategory category;

        public IUnlockableDataContainer.EUnlockCategory Category
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => category;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IResourceAssetContextInfo GetContext(GUIDUnion guid)
        {
            for (int i = 0; i < Assets.Length; i++)
            {
                // A GUID not held here gives null.
                if (Assets[i].GUID == guid)
                {
                    return Assets[i].ContextInfo;
                }
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public QuestAssetDef FindDefByQuestAsset(QuestAsset questAsset)
        {
            for (int i = 0; i < Assets.Length; i++)
            {
                // This is a reference comparison against the wrapped QuestAsset; null is returned
                // when no def wraps it.
                if (Assets[i].Asset == questAsset)
                {
                    return Assets[i];
                }
            }

            return null;
        }
    }
}
