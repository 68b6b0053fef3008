using SYSALIN.Client.Loadout.PerkTrees;
using SYSALIN.Client.Misc;
using SYSALIN.Client.Misc.Scripts.Utils;
using SYSALIN.Client.Player.Interactions;
using SYSALIN.Client.Space;
using SYSALIN.Game.Player;
using SYSALIN.Ship.Player;
using SYSALIN.Client.Space.NPC;
using SYSALIN.Client.Ship.Player;
using SYSALIN.Client.Utils.ResourceAssets;
using SYSALIN.Game;
using SYSALIN.Game.GenericCoroutine;
using SYSALIN.Game.Missions;
using SYSALIN.Game.Player.CharacterClass;
using SYSALIN.Game.Space;
using SYSALIN.Game.Space.Mavericks;
using SYSALIN.Ship.Missions;
using SYSALIN.Ship.Tech;
using SYSALIN.Utils;
using PlayFab;
using PlayFab.ClientModels;
using ResourceAssets;
using UnityEngine;

namespace SYSALIN.Client.UserData
{
    /// <summary>
    /// Never is 0, so default options leave an item locked.
    /// </summary>
    public enum UnlockCriteriaType
    {
        Never,
        Always,
        PlayerRank,
        Session,
        RewardPool,
        PlayerPerk,
        Achievement,
        DLC,
        /// <summary>
        /// Manual leaves the unlock to explicit code rather than a rule.
        /// </summary>
        Manual
    }

    public interface IUnlockRequirementOptions
    {
        /// <summary>
        /// Implementers expose their unlock rules through this property.
        /// </summary>
        public UnlockOptions UnlockOptions { get; }
    }
}
