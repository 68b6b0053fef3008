using System;
using System.Collections.Generic;

namespace UI.PersonalLoadout
{
  public partial class ItemSelectionPanel
  {
    /// <summary>
    /// Items the player has not looked at yet.
    /// </summary>
    public readonly HashSet<GUIDUnion> UnseenItems = new HashSet<GUIDUnion>();

    public event Action<ILockableDataContainer, GUIDUnion> UnseenItemUpdated;

    /// <summary>
    /// The item was picked in its category: it counts as seen from now on.
    /// </summary>
    public void UpdateUnseenItem(ILockableDataContainer category, GUIDUnion item)
    {
      UnseenItems.Remove(item);
      UnseenItemUpdated?.Invoke(category, item);
    }
  }
}
