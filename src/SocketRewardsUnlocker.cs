/*
 * Submits rewards when a tagged carryable is placed in the data shard socket. RewardsList pairs a
 * required tag with a reward set. The first pairing, in list order, whose tag the carryable
 * carries has every reward in its set submitted to RewardTracker, and later pairings are ignored.
 * No host check is made, so this runs wherever the socket raises the event.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Rewards;
using SYSALIN.Ship.Hull;
using UnityEngine;

public class SocketRewardsUnlocker : MonoBehaviour
{
    public CarryablesSocket DataShardsSocket = null;

    public List<TagBasedRewards> RewardsList = null;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnEnable()
    {
        if (DataShardsSocket == null)
            Debug.LogWarning("Missing DataShardsSocket.");
        else
            DataShardsSocket.OnAcquireCarryable += DataShardsSocketOnAcquireCarryable;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDisable()
    {
        if (DataShardsSocket == null)
            Debug.LogWarning("Missing DataShardsSocket.");
        else
            DataShardsSocket.OnAcquireCarryable -= DataShardsSocketOnAcquireCarryable;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DataShardsSocketOnAcquireCarryable(Gameplay.Carryables.ICarrier carrier, SYSALIN.Objects.CarryableObject carryable, Gameplay.Carryables.ICarrier previousCarrier)
    {
        RewardableCarryable rewardableCarryable = carryable.GetComponent<RewardableCarryable>();

        foreach(TagBasedRewards pairing in RewardsList)
        {
            if (rewardableCarryable.RewardableTags.Contains(pairing.RewardRequiredTag))
            {
                UnlockRewards(pairing.Rewards.GetAllRewards());
                // Stopping at the first match means a carryable with several matching tags is
                // rewarded only once.
                break;
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UnlockRewards(IReadOnlyList<RewardModel> getAllRewards)
    {
        foreach(RewardModel reward in getAllRewards)
        {
            // Each reward is submitted separately, in the order the reward set returns them.
            RewardTracker.SubmitReward(reward);
        }
    }
}
