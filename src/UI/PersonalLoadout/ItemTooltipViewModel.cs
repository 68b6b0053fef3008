using ResourceAssets;
using SYSALIN.Client.Player.Interactions;

namespace UI.PersonalLoadout
{
  /// <summary>
  /// The tooltip of a loadout item: its name, text and icon, and the notice of how to unlock it while it is locked.
  /// </summary>
  public class ItemTooltipViewModel : ContextInfoViewModel
  {
    /// <summary>
    /// How to unlock the item; null while it is not locked.
    /// </summary>
    public string LockedMessage;

    public ItemTooltipViewModel(IPresentableResourceAsset item, string lockedMessage = null)
    {
      if (item != null)
      {
        Header = item.GetItemName();
        Body = item.ContextInfo?.BodyText;
        Icon = item.ContextInfo?.Icon;
        _assetGuid = item.AssetGuid;
      }
      LockedMessage = lockedMessage;
    }
  }
}
