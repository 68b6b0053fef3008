/*
 * Reward pool that pays tokens for the active mission: ReimbursementAmountPerToken times
 * NumMissionRun times 0.25.
 */
using SYSALIN.Rewards;
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObjects/Quests/TokenReimbursementRewardPool")]
public class TokenReimbursementRewardPool : RewardPool
{
    public int ReimbursementAmountPerToken;

    public RewardModel GetTokenReimbursement()
    {
        // Example: 10 per token over 3 runs gives 7.5, and the cast truncates that to 7.
        var reimbursement = (int)(ReimbursementAmountPerToken * SYSALIN.Game.ClientGame.Current.GetActiveMissionData().NumMissionRun * .25f);
        return new RewardModel(RewardTypes.TOKEN, reimbursement);
    }
}
