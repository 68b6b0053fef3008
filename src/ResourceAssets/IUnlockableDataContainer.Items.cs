using System.Collections.Generic;
using System.Linq;
using ResourceAssets;

public partial interface IUnlockableDataContainer
{
    GUIDUnion GUID => this is IGUIDable guidable ? guidable.AssetGUID : GUIDUnion.zero;

    /// <summary>
    /// The container's presentable assets; without showLocked only those needing no unlock, those
    /// unlocked and those among owned.
    /// </summary>
    List<IPresentableResourceAsset> GetPresentableItemList(IEnumerable<IUnlockable> owned, bool showLocked)
    {
        var all = (this as ResourceAssetContainerBase)?.AllAssets?.OfType<IPresentableResourceAsset>()
                  ?? Enumerable.Empty<IPresentableResourceAsset>();
        if (showLocked)
            return all.ToList();
        var ownedList = owned?.ToList() ?? new List<IUnlockable>();
        return all.Where(item =>
        {
            var unlock = item.UnlockableBehaviour;
            return unlock.UnlockType == UnlockType.None || unlock.Unlocked || ownedList.Contains(item as IUnlockable);
        }).ToList();
    }
}
