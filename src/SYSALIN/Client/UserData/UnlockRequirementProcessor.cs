using SYSALIN.Client.Player.Interactions;
using SYSALIN.Game.Player;
using SYSALIN.Game;
using SYSALIN.Game.Missions;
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
        Manual,
        /// <summary>
        /// Unlocked by the rank reached in the lobby (the rank shown to other players).
        /// </summary>
        LobbyRank
    }

    public interface IUnlockRequirementOptions
    {
        /// <summary>
        /// Implementers expose their unlock rules through this property.
        /// </summary>
        public UnlockOptions UnlockOptions { get; }
    }
}
