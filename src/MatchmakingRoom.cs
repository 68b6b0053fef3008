/*
 * Describes one matchmaking room as a rolling scroll view element. It carries identity, host,
 * platform, player counts, quest and mod data, ship and system IDs, roles and mutators, plus
 * static caches for localized strings and tooltips.
 */
using System.Collections.Generic;
using UI.Core;
using UnityEngine.UIElements;
using PlatformAbstractionLayer;
using Gameplay.Quests;

public partial class MatchmakingRoom : RollingScrollViewElement {
    public string RoomId;
    public string HostPlayFabID;
    public string HostPlatformID;
    public bool IsPrivate;
    public bool HostBlocked;
    public bool IsDebug;
    public string RoomName;
    public string HostName;
    public Platform Platform;
    public bool IsCrossPlay;
    public int MaxPlayers;
    public int CurrentPlayers;
    public bool InHub;
    public ModdingType ModdingType;
    public int AverageRank;
    public QuestType QuestType;
    public int[] ShipId;
    public int[] SystemId;
    public List<EPlayerRole> PlayerRoles;
    public List<GUIDUnion> Mutators;
    /// <summary>
    /// Rich-text markup with bold and color tags, prefixed to text to mark a modded session; the
    /// local tag below uses a different color.
    /// </summary>
    public const string MODDED_SESSION_TAG = "<b><color=#ff8000>[mod_session] </color></b>";
    public const string MODDED_LOCAL_TAG = "<b><color=#FFD700>[mod_local] </color></b>";
    public const string MATCHMAKING_ROLE_ELEMENT = "matchmaking-role-element";
    public const string COOP_BUDDY_ROLE = "coop-buddy-role-state";
    public static Dictionary<string, string> _localizationStrings;
    /// <summary>
    /// Static, so it is shared by every room; keyed by element, so each element holds at most one
    /// tooltip.
    /// </summary>
    public static Dictionary<VisualElement, TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData>> _tooltips;
}
