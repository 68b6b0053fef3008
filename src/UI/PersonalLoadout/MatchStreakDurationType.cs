namespace UI.PersonalLoadout
{
  /// <summary>
  /// What a match-streak unlock counts: kills in a row within a match, or matches survived in a row.
  /// </summary>
  public enum MatchStreakDurationType
  {
    Kills,
    Matches
  }
}
