using System.Linq;
using Client.Player.Interactions;
using ResourceAssets;

/// <summary>
/// Display data of unlockable items, found by their id.
/// </summary>
public static class ItemConfiguration
{
    /// <summary>
    /// The shown name of one item.
    /// </summary>
    public class ItemData
    {
        public DefaultableLocalizedString name;
    }

    /// <summary>
    /// The item with that id, named by its context entry's header; an unknown id gets an empty name.
    /// </summary>
    public static ItemData GetItemData(string itemId)
    {
        var def = UnlockContainer.Instance?.Assets?.FirstOrDefault(d => d != null && d.GUID.ToString() == itemId);
        var name = (def?.ContextInfo as ContextInfo)?.headerTextDefaultable ?? new DefaultableLocalizedString();
        return new ItemData { name = name };
    }
}
