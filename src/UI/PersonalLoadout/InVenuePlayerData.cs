namespace UI.PersonalLoadout
{
  /// <summary>
  /// The vanity choices of the player as the venue (the shared session) holds them.
  /// </summary>
  public static class InVenuePlayerData
  {
    public static readonly VanitySelection Vanity = new VanitySelection();

    /// <summary>
    /// The item chosen for the category's slot; GUIDUnion.Empty (the default) when none is.
    /// </summary>
    public static GUIDUnion GetGUIDUnion(IUnlockableDataContainer container, int slot)
    {
      return Vanity.GetGuidUnion(container, slot) ?? GUIDUnion.Empty;
    }

    public static void SetGUIDUnion(IUnlockableDataContainer container, int slot, GUIDUnion guid)
    {
      Vanity.SetGuidUnion(container, slot, guid);
    }
  }
}
