using System.Collections.Generic;
using UI.PersonalLoadout;

/// <summary>
/// What the loadout screen keeps about an unlockable container: its tab, its unlock rules and its default item.
/// </summary>
public partial class UnlockableContainerData
{
    private static readonly Dictionary<IUnlockableDataContainer, UnlockableContainerData> ByContainer = new Dictionary<IUnlockableDataContainer, UnlockableContainerData>();

    /// <summary>
    /// The tab of the loadout screen that shows the container.
    /// </summary>
    public int TabPosition;

    public LockableData Lockable = new LockableData();

    /// <summary>
    /// The id of the item worn while the player picks none.
    /// </summary>
    public GUIDUnion DefaultContainer;

    /// <summary>
    /// The container's data, made on first use (its unlock rules asked about under the container's id).
    /// </summary>
    public static UnlockableContainerData For(IUnlockableDataContainer container)
    {
        if (!ByContainer.TryGetValue(container, out UnlockableContainerData data))
        {
            data = new UnlockableContainerData();
            data.Lockable.Guid = container.GUID;
            ByContainer[container] = data;
        }
        return data;
    }
}
