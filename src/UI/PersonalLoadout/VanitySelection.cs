using System.Collections.Generic;

namespace UI.PersonalLoadout
{
  /// <summary>
  /// The vanity item chosen for each category and slot.
  /// </summary>
  public class VanitySelection
  {
    public readonly Dictionary<(IUnlockableDataContainer, int), GUIDUnion> Selected = new Dictionary<(IUnlockableDataContainer, int), GUIDUnion>();

    /// <summary>
    /// The item chosen for the category's slot (a negative slot reads slot 0); null when none is.
    /// </summary>
    public GUIDUnion? GetGuidUnion(IUnlockableDataContainer container, int slot)
    {
      return Selected.TryGetValue((container, slot < 0 ? 0 : slot), out GUIDUnion guid) ? guid : (GUIDUnion?)null;
    }

    public void SetGuidUnion(IUnlockableDataContainer container, int slot, GUIDUnion guid)
    {
      Selected[(container, slot < 0 ? 0 : slot)] = guid;
    }
  }
}
