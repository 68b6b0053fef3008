using System.Collections.Generic;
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
