/*
 * Fills placeholder tags in the sibling TMP text with game numbers when the Loc__ReplaceTags event
 * is sent to this GameObject. The unlock thresholds come from SlicerHandler and the historical
 * totals from the server post-game results. After replacing the tags, it broadcasts the
 * notification window's animation-completed event.
 */
using System.Collections.Generic;
using SYSALIN.Client;
using SYSALIN.Game;
using Opsive.Shared.Events;
using Sirenix.Serialization;
using TMPro;
using UnityEngine;

namespace Code.UI.Localization
{
    [RequireComponent(typeof(TMP_Text))]
    public class LocalizationTagReplacer : MonoBehaviour
    {
        public TMP_Text _tmp;

        public void Awake()
        {
            // RequireComponent guarantees a TMP_Text on this object. The event is registered on
            // the GameObject, so only sends aimed at it arrive.
            _tmp = GetComponent<TMP_Text>();

            EventHandler.RegisterEvent<string>(this.gameObject,"Loc__ReplaceTags", this.ReplaceTags);
        }

        public void OnDestroy()
        {
            EventHandler.UnregisterEvent<string>(this.gameObject,"Loc__ReplaceTags",
                this.ReplaceTags);
        }

        public void ReplaceTags(string arg0)
        {
            var tagDictionary = new Dictionary<string, string>();
            var squandComparison = SlicerHandler
                .GetPreUnlockLootEventByGameEvent(GameEvent.PointsScored)
                .RequiredBaseValue;
            
            var totalSquandFeversCompletedGameEvent = SlicerHandler
                .GetPreUnlockLootEventByGameEvent(GameEvent.TotalSquandFevers)
                .RequiredBaseValue;

            // The historical values are read only when server results are available; otherwise
            // they fall back to their default.
            var hasResults = PostGameManager.Instance.TryGetServerPostGameResults(out var results) && results != null;
            
            var historicalTotalScore = hasResults ? results._result.Result.HistoricalData[LootEvent.TotalGameScores] : default;
            var historicalTotalSquandFevers = hasResults ? results._result.Result.HistoricalData[LootEvent.TotalSquandFeversCompleted] : default;
            
            // N0 formats with group separators and no decimals in the current culture, for example
            // 12345 as "12,345" under en-US.
            tagDictionary["{TOTAL_GAMES_SCORED}"] = historicalTotalScore.ToString("N0");
            tagDictionary["{GAME_UNLOCK_SQUAND_BONUS_REQUIREMENT}"] = squandComparison.ToString("N0");
            tagDictionary["{GAME_UNLOCK_SQUAND_FEVERS_REQUIREMENT}"] = totalSquandFeversCompletedGameEvent.ToString("N0");
            tagDictionary["{TOTAL_SQUAND_FEVERS_COMPLETED}"] = historicalTotalSquandFevers.ToString("N0");

            _tmp.ReplaceTags(tagDictionary);

            // Sent with no target object, after the text has been updated.
            EventHandler.ExecuteEvent(NotificationWindow.ON_ANIMATION_COMPLETED);
        } 
    }
}
