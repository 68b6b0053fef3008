/// <summary>
/// Game-wide switches of the definitions.
/// </summary>
public static class GDef
{
    /// <summary>
    /// Whether a card won from an achievement is also shown as a new item.
    /// </summary>
    public static bool InventoryAchievementDisplayPopup = true;
}
