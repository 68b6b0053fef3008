/*
 * Rewards are grouped, and each group carries a list of scenario criteria. GetAllRewards walks the
 * asset's groups in order and concatenates the rewards of each group whose criteria all hold.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Game.Scenarios;
using UnityEngine;

namespace SYSALIN.Rewards
{
    [Serializable]
    public class RewardGroup
    {
        /// <summary>
        /// SerializeReference lets Unity store subclasses of ScenarioCriteria in this list instead
        /// of only the base type.
        /// </summary>
        [SerializeReference]
        public List<ScenarioCriteria> scenarioCriteria = new();

        [SerializeField]
        public List<RewardModel> rewards;
        public IReadOnlyList<RewardModel> Rewards => rewards;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool AreCriteriaMet()
        {
            // Stops at the first unmet criterion, and an empty criteria list counts as met.
            foreach (var criteria in scenarioCriteria)
            {
                if (!criteria.IsCriteriaMet())
                {
                    return false;
                }
            }
            return true;
        }
    }
    [CreateAssetMenu(menuName = "ScriptableObjects/Quests/RewardConfiguration")]
    public class RewardConfiguration : ScriptableObject
    {
        public List<RewardGroup> Rewards = new List<RewardGroup>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IReadOnlyList<RewardModel> GetAllRewards()
        {
            List<RewardModel> result = new();

            foreach (var group in Rewards)
            {
                if (group.AreCriteriaMet())
                {
                    // Rewards are appended as they are, so a reward listed in two passing groups
                    // appears twice in the result.
                    result.AddRange(group.Rewards);
                }
            }
            return result;
        }
    }
}
