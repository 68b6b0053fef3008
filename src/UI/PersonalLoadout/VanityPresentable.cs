using System;

namespace UI.PersonalLoadout
{
  /// <summary>
  /// How a vanity category shows in the menus: its names, its place and whether it shows at all.
  /// </summary>
  [Serializable]
  public class VanityPresentable
  {
    public string Name;
    public string InGameName;
    public int Order;
    public bool DisplayInMenus = true;
  }
}
