/*
 * Batches weapon damage on the owning client and sends it to the master client in one RPC.
 * SendDamageToHost sums damage per target index, and the first hit starts a timer in FixedUpdate.
 * After AfterImpactSendTime, SendCollectedDamageData flushes the totals; callers may also flush
 * directly. SendDamageData on the receiving side applies each total for its target player. A
 * single instance is kept through Instance.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

using Photon.Pun;
using Gameplay.CompositeWeapons;
using Gameplay.Damage;

public class ProjectileDamageDistributor : MonoBehaviourPun
{
    public static ProjectileDamageDistributor Instance
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => instance;
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            // The first registered instance is kept; a later, different one has its component
            // destroyed.
            if(instance == null)
            {
                instance = value;
            }
            else if(instance != null && instance != value)
            {
                Destroy(value);
            }
        }
    }
    public static ProjectileDamageDistributor instance;

    public float MinSendInterval = 0.1f;
    public float AfterImpactSendTime = 0.5f;
    public float timeSinceLastSend;
    public float timeSinceFirstReceive;
    public bool receivedFirstHit = false;

    /// <summary>
    /// Only the latest source is kept, so a whole batch is sent under the last caller's source id.
    /// </summary>
    public int sourcePhotonId;
    /// <summary>
    /// Keys are target indices and values are summed damage. Example: hits of 10 and 5 on target 3
    /// and 7 on target 8 flush as keys [3, 8] and values [15, 7], in dictionary enumeration order.
    /// </summary>
    public Dictionary<int, float> DamageData = new Dictionary<int, float>();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        Instance = this;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SendDamageToHost(float damage, int targetIndex, int source)
    {
        // Only the view's owner collects damage; calls on other clients are ignored.
        if (photonView.IsMine)
        {
            if (DamageData.ContainsKey(targetIndex))
            {
                DamageData[targetIndex] += damage;
            }
            else
            {
                DamageData.Add(targetIndex, damage);
            }
            sourcePhotonId = source;
            receivedFirstHit = true;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void FixedUpdate()
    {
        if(receivedFirstHit)
        {
            timeSinceFirstReceive += Time.fixedDeltaTime;
            // Example: with AfterImpactSendTime 0.5 and a 0.02 fixed step, the flush comes about
            // 25 fixed steps after the first hit.
            if (timeSinceFirstReceive >= AfterImpactSendTime)
            {
                SendCollectedDamageData();
                receivedFirstHit = false;
                timeSinceFirstReceive = 0f;
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SendCollectedDamageData()
    {
        //Send to host
        int[] keys = new int[DamageData.Count];
        float[] values = new float[DamageData.Count];
        int index = 0;
        foreach (KeyValuePair<int, float> pair in DamageData)
        {
            keys[index] = pair.Key;
            values[index] = pair.Value;
            index++;
        }

        // An empty batch sends no RPC, but the state below is still reset.
        if (keys.Length > 0 && values.Length > 0)
        {
            // Keys and values are sent as parallel arrays with matching indices, and the receiver
            // pairs targets[i] with damage[i].
            photonView.RPC(nameof(SendDamageData), RpcTarget.MasterClient, keys, values, sourcePhotonId);
        }

        DamageData.Clear();
        timeSinceLastSend = 0f;

        receivedFirstHit = false;
        timeSinceFirstReceive = 0f;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [PunRPC]
    public void SendDamageData(int[] targets, float[] damage, int sourceId)
    {
        if(photonView.IsMine)
        {
            for (int i = 0; i < targets.Length; i++)
            {
                // A target who left the room (or never was in it) has no health to damage.
                if (PhotonNetwork.CurrentRoom.GetPlayer(targets[i]) == null)
                    continue;
                PhotonNetwork.CurrentRoom.GetPlayer(sourceId).TagObject = PhotonNetwork.CurrentRoom.GetPlayer(targets[i]).TagObject;

                HP.Damage(DamageType.DefaultNoSelf, damage[i], new DamageCause(sourceId, null));

            }
        }
    }
}
