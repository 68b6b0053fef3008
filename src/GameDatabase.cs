using System;
using SYSALIN.Game;
using SYSALIN.Profile;

/// <summary>
/// The game's shared data: the platform the game is played on, the count of unseen items and
/// the catalog of its scenes.
/// </summary>
public class GameDatabase
{
    private static GameDatabase _instance;

    public static GameDatabase Instance => _instance ??= new GameDatabase();

    public static GameDatabase I => Instance;

    public PlatformDefinition platformDefinition = new PlatformDefinition();

    public UnseenTrackerData unseenTrackerData = new UnseenTrackerData();

    public SceneConfigurationCatalog SceneConfigurationCatalog = new SceneConfigurationCatalog();

    /// <summary>
    /// The platform the game is played on.
    /// </summary>
    public class PlatformDefinition
    {
        public GamePlatform gamePlatform;
    }

    /// <summary>
    /// How many items the loaded profile has not seen yet; Update counts them again and tells the
    /// listeners.
    /// </summary>
    public class UnseenTrackerData
    {
        public int UnseenCount;

        public event Action<int> OnUpdated;

        public void Update()
        {
            UnseenCount = PlayerProfile.instance?.Unseen?.GetItems()?.Count ?? 0;
            OnUpdated?.Invoke(UnseenCount);
        }
    }
}
