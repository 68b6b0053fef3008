/*
 * Unlocks ships from data shards placed in a socket, deciding on the host and applying the result
 * on every client. When the socket takes in a carryable, the host checks that it carries
 * predefined rewards from a pool listed in ValidRewardPoolTags and unlocks those rewards if they
 * are not yet redeemed. Each unlocked reward is then sent to all clients through
 * OnHostUnlockedReward, which unlocks the matching ship in that client's PlayerShipManager.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Ship.Hull;
using Photon.Pun;
using ResourceAssets;
using UnityEngine;

public class RewardPoolItemUnlocker : MonoBehaviourPun
{
    public CarryablesSocket DataShardsSocket = null;

    public List<ResourceAssets.ScriptableObjectRef> ValidRewardPoolTags;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnEnable()
    {
        // Unity's overloaded bool also treats a destroyed socket as missing.
        if (!DataShardsSocket)
            Debug.LogWarning("Missing DataShardsSocket.");
        else
            DataShardsSocket.OnAcquireCarryable += DataShardsSocketOnAcquireCarryable;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDisable()
    {
        if(!DataShardsSocket)
            Debug.LogWarning("Missing DataShardsSocket.");
        else
            DataShardsSocket.OnAcquireCarryable -= DataShardsSocketOnAcquireCarryable;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [PunRPC]
    public void OnHostUnlockedReward(GUIDUnion rewardGuid, GUIDUnion rewardPoolGuid)
    {
        // A client without a PlayerShipManager ignores the unlock.
        if(PlayerShipManager.Instance)
            PlayerShipManager.Instance.UnlockShip(rewardGuid);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DataShardsSocketOnAcquireCarryable(Gameplay.Carryables.ICarrier carrier, SYSALIN.Objects.CarryableObject carryable, Gameplay.Carryables.ICarrier previousCarrier)
    {
        //First, only run logic for host
        if (DataShardsSocket && (PhotonNetwork.OfflineMode == false && PhotonNetwork.IsMasterClient == false))
            return;

        RewardableCarryable rewardableCarryable = carryable.GetComponent<RewardableCarryable>();

        //No rewardable data associated with the carryable
        if (rewardableCarryable == null || rewardableCarryable.PredefinedRewards == null)
            return;

        // The pool is matched by GUID below, so any listed reference to the same pool asset
        // counts.
        ScriptableObjectRef rewardPool = rewardableCarryable.PredefinedRewards;

        //Then, search to see if we interacted with a crate shard
        if (ValidRewardPoolTags.Exists(tag => tag.GUID == rewardPool.GUID))
        { 
            // Only a carryable not yet marked Redeemed grants rewards here.
            if(rewardableCarryable.RewardsData.Redeemed == false)
            {
                rewardableCarryable.UnlockRewards();
                // reward.Source is sent as the GUID of the ship to unlock, and RpcTarget.All
                // includes the host.
                foreach (var reward in rewardableCarryable.RewardsData.UnlockedRewards)
                    photonView.RPC(nameof(OnHostUnlockedReward), RpcTarget.All, reward.Source, rewardPool.GUID);
            }
        }
    }
}
