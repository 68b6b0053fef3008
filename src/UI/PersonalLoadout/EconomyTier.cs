namespace UI.PersonalLoadout
{
  /// <summary>
  /// How an item is had: earned in play, or paid for (paid items get no button in the loadout grid).
  /// </summary>
  public enum EconomyTier
  {
    Free,
    PaidUnlock
  }
}
