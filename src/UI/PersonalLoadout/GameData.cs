namespace UI.PersonalLoadout
{
  /// <summary>
  /// The game's shared data: its settings instance.
  /// </summary>
  public static class GameData
  {
    public static GameDataSettings SettingsInstance { get; } = new GameDataSettings();
  }
}
