using System;
using Opsive.UltimateCharacterController.Items;
using SYSALIN.Client;
using UnityEngine;

namespace SYSALIN.GameLoopStateMachine
{
    /// <summary>
    /// Gives the skin that completing a quest rewards, once: the reward status is kept in the
    /// player's preferences.
    /// </summary>
    public class SkinManager : MonoBehaviour
    {
        public const string SkinRewardStatusKey = "QuestSkinRewardGiven";

        private static SkinManager _instance;

        /// <summary>
        /// The skin a won quest rewards.
        /// </summary>
        public Item QuestCompletionSkin;

        public static SkinManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<SkinManager>();
                }

                if (_instance == null)
                {
                    _instance = new GameObject(nameof(SkinManager)).AddComponent<SkinManager>();
                }

                return _instance;
            }
        }

        public bool SkinRewardGiven => PlayerPrefs.GetInt(SkinRewardStatusKey, 0) == 1;

        /// <summary>
        /// True with the skin when the players won the quest and the skin was not given yet;
        /// false with no skin otherwise.
        /// </summary>
        public Tuple<bool, Item> GetSkinBasedOnQuestCompletion(GameResults results)
        {
            bool earned = results != null && results.DidPlayersWin() && !SkinRewardGiven && QuestCompletionSkin != null;
            return Tuple.Create(earned, earned ? QuestCompletionSkin : null);
        }

        public void SaveSkinRewardStatus(bool given)
        {
            PlayerPrefs.SetInt(SkinRewardStatusKey, given ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
}
