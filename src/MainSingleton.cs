using System.Collections.Generic;
using Gameplay.Hub;
using Gameplay.Quests;
using ResourceAssets;

/// <summary>
/// The menus' view of the game: the player's level, the quest picked, and the local player's
/// mutators.
/// </summary>
public class MainSingleton
{
    private static MainSingleton _instance;

    public static MainSingleton Instance => _instance ??= new MainSingleton();

    public readonly PlayerLevelInfo PlayerLevel = new PlayerLevelInfo();

    public readonly ActiveQuestHolder QuestManager = new ActiveQuestHolder();

    public readonly MainPlayerManager PlayerManager = new MainPlayerManager();
}

/// <summary>
/// The player's level.
/// </summary>
public class PlayerLevelInfo
{
    public int level;
}

/// <summary>
/// The quest the menus show and start.
/// </summary>
public class ActiveQuestHolder
{
    public QuestAsset ActiveQuestAsset;

    /// <summary>
    /// The reference of the quest picked, how it is to start and its seed.
    /// </summary>
    public QuestAssetRef ActiveQuestAssetRef;
    public HubQuestManager.SessionStartType StartType;
    public int Seed;

    /// <summary>
    /// The quests the crew can start now, the ones the player owns and the ones they do not, as
    /// the hub lists them.
    /// </summary>
    public readonly List<IResourceAssetContextInfo> AvailableQuests = new List<IResourceAssetContextInfo>();
    public readonly List<IResourceAssetContextInfo> OwnedQuests = new List<IResourceAssetContextInfo>();
    public readonly List<IResourceAssetContextInfo> UnownedQuests = new List<IResourceAssetContextInfo>();

    public List<IResourceAssetContextInfo> GetAvailableQuests() => AvailableQuests;

    public List<IResourceAssetContextInfo> GetOwnedQuests() => OwnedQuests;

    public List<IResourceAssetContextInfo> GetUnownedQuests() => UnownedQuests;

    /// <summary>
    /// Makes the quest the one the session starts with, and hands it to the hub's quest manager
    /// (its selected quest, start type and seed), which tells its listeners.
    /// </summary>
    public void ApplyQuestSession(QuestAssetRef quest, HubQuestManager.SessionStartType startType, int seedOverride)
    {
        SetActiveQuest(quest, startType, seedOverride);

        HubQuestManager hub = HubQuestManager.Instance;
        if (hub == null)
        {
            return;
        }

        hub.SelectedQuest = quest;
        hub.QuestStartType = startType;
        hub.questSeed = seedOverride;
        hub.OnNewQuestSelected?.Invoke(quest, startType, seedOverride);
    }

    /// <summary>
    /// Takes the quest as the one shown and started, as the hub picked it.
    /// </summary>
    public void SetActiveQuest(QuestAssetRef quest, HubQuestManager.SessionStartType startType, int seed)
    {
        ActiveQuestAssetRef = quest;
        ActiveQuestAsset = quest?.Asset;
        StartType = startType;
        Seed = seed;
    }

    /// <summary>
    /// Picks the preserved quest to go on with, with its own seed unless overrideSeed is set.
    /// </summary>
    public void ApplySessionStateFromSessionDef(PreservedQuest sessionDef, int seedOverride, bool overrideSeed)
    {
        if (sessionDef == null)
        {
            return;
        }

        ApplyQuestSession(new QuestAssetRef(sessionDef.QuestAsset), HubQuestManager.SessionStartType.Preserved, overrideSeed ? seedOverride : sessionDef.Seed);
    }
}

/// <summary>
/// The players as the menus know them.
/// </summary>
public class MainPlayerManager
{
    public readonly MainLocalPlayer LocalPlayer = new MainLocalPlayer();
}

/// <summary>
/// The local player as the menus know them.
/// </summary>
public class MainLocalPlayer
{
    public readonly PlayerMutators Mutators = new PlayerMutators();
}

/// <summary>
/// The mutators the player has (with how far they own each) and the ones they have not.
/// </summary>
public class PlayerMutators
{
    public readonly List<MutatorMeta> AvailableMutators = new List<MutatorMeta>();

    public readonly List<MutatorMeta> UnownedMutators = new List<MutatorMeta>();
}

/// <summary>
/// A mutator and how far the player owns it.
/// </summary>
public struct MutatorMeta
{
    public MutatorRef AssetRef;
    public EAccessLevel AccessLevel;
}

/// <summary>
/// How far the player owns an item: not at all, ready to claim, or owned.
/// </summary>
public enum EAccessLevel
{
    None,
    Claimable,
    Owned
}
