/*
 * Starts voice chat and ties it to Photon rooms. Start registers for Photon callbacks and, when
 * Vivox is enabled, initializes Vivox and logs in. Login creates the VivoxAdapter, makes it
 * VoipService's service and sets vivoxStarted, which gates the room handlers. Joining a room
 * publishes the player's cloud ID and joins channels, and leaving a room leaves them. When a cloud
 * ID change reaches a non-master client that is logged in but not subscribed, that client
 * subscribes. One instance is kept through the static Instance.
 */
using System;
using System.Collections.Generic;
using Photon.Pun;
using Photon.Realtime;
using Unity.Services.Authentication;
using Unity.Services.Vivox;
using SYSALIN.Profile;
using UnityEngine;

public class VoipBoostrap : MonoBehaviour, IMatchmakingCallbacks, IInRoomCallbacks
{
    public static VoipBoostrap instance;

    public static VoipBoostrap Instance
    {
        get => instance;
        set => instance = value;
    }

    public bool vivoxStarted;

    public VivoxAdapter adapter;
    public void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            // A duplicate removes only this component; its GameObject stays.
            Destroy(this);
        }
    }

    public void Start()
    {
        PhotonNetwork.AddCallbackTarget(this);
        if (RuntimeSettings.VivoxEnabled)
        {
            VivoxStart();
        }
    }

    /// <summary>
    /// Because this is async void, Start does not wait for login, and an exception thrown after the
    /// await never reaches Start.
    /// </summary>
    public async void VivoxStart()
    {
        await VivoxCoreInitializer.Initialize();

        Debug.Log("Vivox init " + VivoxCoreInitializer.State);
        Login();
    }

    public void OnDestroy()
    {
        PhotonNetwork.RemoveCallbackTarget(this);
        // The service is disposed only while it still holds this bootstrap's adapter, so a service
        // set by other code is left alone.
        if (adapter != null && VoipService.Instance == adapter)
        {
            VoipService.Dispose();
        }
    }

    /// <summary>
    /// Makes the adapter the game's voice service and logs in to Vivox; in a room the channels are
    /// joined at once, else on joining one. The adapter then takes the profile's microphone volume.
    /// </summary>
    public async void Login()
    {
        if (adapter == null)
        {
            // The adapter is built only once; later logins reuse it together with its
            // VivoxPhotonApplier.
            adapter = new VivoxAdapter { vivoxPhoton = new VivoxPhotonApplier() };
            VoipService.SetService(adapter);
        }

        await VivoxService.Instance.LoginAsync(new LoginOptions
        {
            DisplayName = PlayerProfileModel.GetPlayerNickname(),
            EnableTTS = false
        });
        vivoxStarted = true;
        // If the room was joined before login finished, OnJoinedRoom returned early on
        // vivoxStarted, so it is run again here.
        if (PhotonNetwork.InRoom)
        {
            OnJoinedRoom();
        }
        adapter.OnPlayerProfileInitialized();
    }

    /// <summary>
    /// Publishes the local cloud ID (the voice id the room knows the player by), then joins the
    /// room's channels.
    /// </summary>
    public void OnJoinedRoom()
    {
        if (!vivoxStarted)
        {
            return;
        }

        // Falls back to the Photon user ID when the authentication service has no player ID; both
        // keys get the same value.
        string cloudId = AuthenticationService.Instance.PlayerId ?? PhotonNetwork.LocalPlayer.UserId;
        PhotonNetwork.LocalPlayer.SetCustomProperties(new ExitGames.Client.Photon.Hashtable
        {
            { CloneStarConstants.UNITY_CLOUD_ID, cloudId },
            { PlayerProperties.VoipID, cloudId }
        });
        adapter.JoinChannels();
    }

    public void OnLeftRoom()
    {
        if (vivoxStarted)
        {
            // The returned task is discarded, so leaving the channels can finish after this method
            // returns.
            _ = adapter.LeaveChannels();
        }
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
        // Any player's cloud ID change counts, including the local player's own from OnJoinedRoom;
        // the master client never subscribes here.
        if (changedProps.TryGetValue(CloneStarConstants.UNITY_CLOUD_ID, out var cloudId))
        {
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
