using SYSALIN.Client.PlayerData;

namespace UI.PersonalLoadout
{
  /// <summary>
  /// The player's data for the sessions they join.
  /// </summary>
  public static class PlayerSessionsData
  {
    /// <summary>
    /// The character slots the session shows (head, shoulder, chest, jetpack) and the item chosen in each.
    /// </summary>
    public class Customization
    {
      public static readonly IUnlockableDataContainer JETPACK = new SkinKeys.SkinKey("JETPACK");

      public IUnlockableDataContainer GetHeadContainer() => SkinKeys.HELMET;
      public IUnlockableDataContainer GetShoulderContainer() => SkinKeys.shoulder;
      public IUnlockableDataContainer GetChestContainer() => SkinKeys.CHEST;
      public IUnlockableDataContainer GetJetpackContainer() => JETPACK;

      public GUIDUnion GetHead() => InVenuePlayerData.GetGUIDUnion(GetHeadContainer(), 0);
      public GUIDUnion GetShoulder() => InVenuePlayerData.GetGUIDUnion(GetShoulderContainer(), 0);
      public GUIDUnion GetChest() => InVenuePlayerData.GetGUIDUnion(GetChestContainer(), 0);
      public GUIDUnion GetJetpack() => InVenuePlayerData.GetGUIDUnion(GetJetpackContainer(), 0);
    }
  }
}
