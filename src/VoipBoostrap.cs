using System;
using System.Collections.Generic;
using Photon.Pun;
using Photon.Realtime;
using Unity.Services.Vivox;
using UnityEngine;

/// <summary>
/// Starts Vivox at launch and subscribes non-master clients to the channel once cloud IDs arrive.
/// </summary>
public class VoipBoostrap : MonoBehaviour, IMatchmakingCallbacks
{
    public static VoipBoostrap instance;

    public static VoipBoostrap Instance
    {
        get => instance;
        set => instance = value;
    }

    public bool vivoxStarted;

    public VivoxAdapter adapter;
    /// <summary>
    /// Only the first instance is kept; a duplicate removes only this component.
    /// </summary>
    public void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(this);
        }
    }

    public void Start()
    {
        if (RuntimeSettings.VivoxEnabled)
        {
            VivoxStart();
        }
    }

    /// <summary>
    /// Async void, so an exception thrown by Initialize is not returned to Start.
    /// </summary>
    public async void VivoxStart()
    {
        await VivoxCoreInitializer.Initialize();

        Debug.Log("Vivox init " + VivoxCoreInitializer.State);
    }

    public void OnDestroy()
    {

    }

    public void Login()
    {
    }

    public void OnJoinedRoom()
    {
    }

    public void OnLeftRoom()
    {
    }


    public void GameStateChanged(SYSALIN.GameLoopStateMachine.IState oldState, SYSALIN.GameLoopStateMachine.IState newState)
    {
        if (!(newState is SYSALIN.GameLoopStateMachine.GameState gameState))
        {
            return;
        }

        Debug.Log("GAME LOOP CHANGED: " + gameState + "               Vivox: " + VivoxCore.Instance.IsLoggedIn);
        return;
        
    }

    public void OnFriendListUpdate(List<FriendInfo> friendList)
    {
    }

    public void OnCreatedRoom()
    {
    }

    public void OnCreateRoomFailed(short returnCode, string message)
    {
    }

    public void OnJoinRoomFailed(short returnCode, string message)
    {
    }

    public void OnJoinRandomFailed(short returnCode, string message)
    {
    }

    public void OnPlayerEnteredRoom(Photon.Realtime.Player newPlayer)
    {
    }

    public void OnPlayerLeftRoom(Photon.Realtime.Player otherPlayer)
    {
    }

    public void OnRoomPropertiesUpdate(ExitGames.Client.Photon.Hashtable propertiesThatChanged)
    {
    }

    public void OnPlayerPropertiesUpdate(Photon.Realtime.Player targetPlayer, ExitGames.Client.Photon.Hashtable changedProps)
    {
        if (changedProps.TryGetValue(CloneStarConstants.UNITY_CLOUD_ID, out var cloudId))
        {
            // Subscribes at most once, only after login, and never on the master client.
            if (!PhotonNetwork.IsMasterClient && !VivoxCore.Instance.IsSubbed
                && VivoxCore.Instance.IsLoggedIn)
            {
                VivoxCore.Instance.SubscribeToChannel();
            }
        }
    }

    public void OnMasterClientSwitched(Photon.Realtime.Player newMasterClient)
    {
    }
}
