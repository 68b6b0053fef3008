using System.Collections.Generic;
using System.Threading.Tasks;
using ResourceAssets;
using SYSALIN.Client.UserData;

namespace SYSALIN.Profile
{
    public partial class PlayerAchievements
    {
        /// <summary>
        /// Adds the reward to the collection: an asset by its id, or each id of a list of ids.
        /// </summary>
        public Task AddRewardToUnlocked(object reward, ICategorisedCollection collection)
        {
            if (collection == null)
            {
                return Task.CompletedTask;
            }

            switch (reward)
            {
                case IEnumerable<GUIDUnion> guids:
                    foreach (GUIDUnion guid in guids)
                    {
                        collection.TryUnlock(guid);
                    }
                    break;
                case ISelfReferencingResourceAsset asset:
                    collection.TryUnlock(asset.ContainerGuid);
                    break;
                case UnityEngine.Object obj when obj != null:
                    collection.TryUnlock(GUIDUnion.Of(obj));
                    break;
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// The items that unlock by player rank up to the given rank and are not in the collection
        /// yet; they are unlocked in it as well.
        /// </summary>
        public List<GUIDUnion> AddUnlockState(int rank, ICategorisedCollection collection)
        {
            List<GUIDUnion> unlocked = new List<GUIDUnion>();
            UnlockContainer container = UnlockContainer.Instance;

            if (container == null || collection == null)
            {
                return unlocked;
            }

            foreach (UnlockItemDef def in container.Assets)
            {
                if (container.AssetAvailable(def, UnlockCriteriaType.PlayerRank, 0, rank) && collection.TryUnlock(def.Guid))
                {
                    unlocked.Add(def.Guid);
                }
            }

            return unlocked;
        }
    }
}
