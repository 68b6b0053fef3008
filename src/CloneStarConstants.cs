/*
 * Holds the game's shared fixed values in one static class: limits such as six players and four
 * mutators, key strings for Photon room and player custom properties, scene asset paths, balance
 * numbers and fixed network view IDs. Most members are compile-time constants. The three scene
 * index properties are the exception: each turns a scene path into an index in GameDatabase's
 * scene configuration catalog. Other files read these key strings instead of retyping them;
 * VoipBoostrap publishes each client's voice cloud ID under UNITY_CLOUD_ID, and VivoxPhotonApplier
 * looks players up by it.
 */
using SYSALIN.Client;
using SYSALIN.Game.Player;
using System.Runtime.CompilerServices;
using UnityEngine;

public static class CloneStarConstants
{
    public const int MAX_PLAYER_RANK = 30;
    public const int MAX_PLAYER_COUNT = 6;
    public const int MAX_MUTATOR_COUNT = 4;

    public const int MAX_ROOM_CREATE_ATTEMPTS = 3;

    public const string PLAYER_HUD_STATUS = "HUD";

    /// <summary>
    /// These strings are property names that every client must agree on, so all builds sharing one
    /// room need the same text.
    /// </summary>
    public const string VOIP_USER_NAME = "VOIP_USER_NAME";
    public const string UNITY_CLOUD_ID = "UNITY_CLOUD_ID";
    public const string PLATFORM_NAME = "PLATFORM_NAME";
    public const string PLATFORM_USER_ID = "PLATFORM_USER_ID";
    public const string PLAYFAB_ID = "PLAYFAB_ID";
    public const string PLATFORM_SESSION_ID = "PLATFORM_SESSION_ID";
    
    public const string GAME_VERSION_PROP = "GameVersion";
    public const string PERK_BUFF_LEVELS = "PBL";

    /// <summary>
    /// Each path must match a catalog entry exactly, since the index properties below look it up by
    /// this text.
    /// </summary>
    public const string MAIN_MENU_SCENE_PATH = "Assets/Scenes/MainMenu.unity";
    public const string LOADING_SCENE_PATH = "Assets/Scenes/LoadingScreen.unity";
    public const string TALLY_SCENE_PATH = "Assets/Scenes/TallyScreen.unity";

    public const string DEFAULT_LOBBY_NAME = "VoidCrewLobby";

    /// <summary>
    /// Every read runs the catalog lookup again rather than caching the result, so
    /// GameDatabase.Instance has to be available whenever one of these is read.
    /// </summary>
    public static int MainMenuSceneIndex { [MethodImpl(MethodImplOptions.NoInlining)] get => GameDatabase.Instance.SceneConfigurationCatalog.SceneConfigurations.FindConfigurationIndex(MAIN_MENU_SCENE_PATH); }
    public static int LoadingScreenSceneIndex { [MethodImpl(MethodImplOptions.NoInlining)] get => GameDatabase.Instance.SceneConfigurationCatalog.SceneConfigurations.FindConfigurationIndex(LOADING_SCENE_PATH); }
    public static int TallyScreenSceneIndex { [MethodImpl(MethodImplOptions.NoInlining)] get => GameDatabase.Instance.SceneConfigurationCatalog.SceneConfigurations.FindConfigurationIndex(TALLY_SCENE_PATH); }

    #region STATISTIC_TYPES
    public const string ST_CURRENT_REGION = "SCR";
    #endregion // STATISTIC_TYPES

    #region ROOM_PROPS

    /// <summary>
    /// Room property keys share the "R_" prefix and must stay distinct from one another, because
    /// Photon keeps all room properties in a single table keyed by these strings.
    /// </summary>
    public const string RP_IN_HUB = "R_IH";
    public const string RP_NAME = "R_Na";
    public const string RP_AVERAGE_RANK = "R_AR";
    public const string RP_SYSTEM = "R_Sy";
    public const string RP_QUEST_TYPE = "R_QT";
    public const string RP_SHIP = "R_Sh";
    public const string RP_SHIP_ALLOY_VALUE = "R_Av";
    public const string RP_SESSION_ACTIVE = "R_Sa";
    public const string RP_MOD = "R_Mod";
    public const string RP_ROLES = "R_Ro";
    public const string RP_MUTATORS = "R_Mu";
    public const string RP_QUEST_SEED = "R_QS";
    public const string RP_DEBUG = "R_Db";
    public const string RP_HOST_PLAYFAB_ID = "R_Pf";
    public const string RP_HOST_PLATFORM_NAME = "R_PN";
    public const string RP_HOST_PLATFORM_ID = "R_PI";
    public const string RP_HOST_NAME = "R_HN";
    public const string RP_CROSS_PLAY = "R_CP";

    #endregion // ROOM_PROPS

    #region PLAYER_PROPS

    /// <summary>
    /// These keys live in each player's own custom properties table, apart from the room table
    /// above.
    /// </summary>
    public const string PLAYER_RANK = "RP_PR";
    public const string PLAYER_FAVOR_RANK = "RP_FR";
    public const string PLAYER_SHARED_MUTATORS = "P_SM";

    #endregion // PLAYER_PROPS

    #region GAME_BALANCE

    public const int SIMILAR_RANK_THRESHOLD = 10;

    public const int INITIAL_ALLOYS = 0;
    public const int INITIAL_BIOMASS = 0;
    public const int BIOMASS_BONUS_PER_PLAYER = 25;

    public const int PERK_RESET_COST = 0;
    public const int PERK_POINT_REQUIREMENT_PER_ROW = 3;

    public const float CLONETUBE_MINIMUM_RELEASE_HEALTH = 0.3f;
    public const int BIOMASS_HEAL_STEP_COST = 5;
    public const float BIOMASS_HEAL_STEP_INTERVAL_SECONDS = 0.2f;
    public const float BIOMASS_HEAL_AMOUNT_NO_BIOMASS_MULTIPLIER = 0.05f;

    public const int ALLOY_TO_XP_MULTIPLIER = 3;
    public const int BIOMASS_TO_XP_MULTIPLIER = 2;
    public const int RESOURCE_TO_XP_CAP = 1000;

    /// <summary>
    /// -273.15 is absolute zero in degrees Celsius, so temperatures are bounded between that and
    /// 501.
    /// </summary>
    public const float MINIMUM_TEMPERATURE = -273.15f;
    public const float MAXIMUM_TEMPERATURE = 501f;

    public const float MAX_DISTANCE_FROM_SHIP_IN_VOID_TUNNEL = 50f;
    public const float DAMAGE_PER_TICK_VOID_TUNNEL = .1f;

    #endregion // GAME_BALANCE

    #region GAMEOBJECT_LAYERS

    public const int GAMEOBJECT_LAYER_HIGHLIGHT = 15;

    #endregion // GAMEOBJECT_LAYERS

    #region VIEW_ID

    // Game
    public const int GAME_VIEW_ID = 2;
    /// <summary>
    /// View IDs 2 through 15 are fixed and each is used once; a new fixed view needs an ID that is
    /// not already in this list.
    /// </summary>
    public const int AI_DIRECTOR_VIEW_ID = 3;
    public const int QUEST_DATA_SYNC_ID = 4;
    public const int SECTOR_MANAGER_ID = 5;
    public const int PING_MANAGER_ID = 6;
    public const int WAVES_MANAGER_ID = 7;
    public const int QUEST_MANAGER_ID = 8;
    public const int HUB_MANAGER_ID = 9;
    public const int NPC_PROJECTILE_SYNC_ID = 10;
    public const int CARRIER_OPERATION_CONTROLLER_ID = 11;
    public const int LOOT_MANAGER_ID = 12;
    public const int MISSION_MANAGER_VIEW_ID = 13;
    public const int PREFAB_SPAWNER_SYNC_VIEW_ID = 14;
    public const int SESSION_TRACKER_VIEW_ID = 15;
    #endregion // VIEW_ID

    #region PERK_THRESHOLD
    public const float NORMAL_XP_MULTIPLIER = 1.0f;
    public const float HARD_XP_MULTIPLIER = 2.0f;
    public const float INSANE_XP_MULTIPLIER = 3.0f;
    #endregion // PERK_THRESHOLD

    #region VIVOX
    /// <summary>
    /// As a compile-time constant, any branch on this is decided when the code is built.
    /// </summary>
    public const bool ENABLE_VOICE_CHAT = true;
    #endregion
    
    #region DAMAGE_DISPLAY
    public const float DAMAGE_DISPLAY_MULTIPLIER = 100.0f;
    #endregion // DAMAGE_DISPLAY
}
