using System;
using System.Collections.Generic;
using Photon.Pun;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.GameLoopStateMachine.GameStates;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

/// <summary>
/// UI jobs, third wave: hosting a Photon room, the in-game menu key.
/// </summary>
public class UiJobsWave3Tests
{
    // Job 6: hosting asks PhotonService for a room; the room is created with the host's choices
    // (private: hidden from the lobby, six players, named after the host) and the promise settles
    // once the service has joined it.
    [Fact]
    public void HostingAPrivateRoomCreatesItHiddenAndSettlesOnceJoined()
    {
        Engine.Reset();
        var service = new GameObject("PhotonService").AddComponent<PhotonService>();
        service.timeBetweenReconnects = 60f;
        PhotonNetwork.ConnectUsingSettings();
        Engine.RunFrames(3);
        PhotonNetwork.NickName = "Host";

        bool created = false;
        service.CreateRoom(false, true).Then(() => created = true);
        Assert.True(ConnectingVisual.Instance.isHosting);
        Engine.RunFrames(3);

        Assert.True(created);
        Assert.True(PhotonNetwork.InRoom);
        Assert.False(PhotonNetwork.CurrentRoom.IsVisible);
        Assert.True(service.GetCurrentRoomPrivate());
        Assert.Equal(6, service.GetCurrentPlayerLimit());
        Assert.StartsWith("Host-", PhotonNetwork.CurrentRoom.Name);
        Assert.Equal(PhotonNetwork.CurrentRoom.Name, service.GetCurrentRoomName());
        Assert.Equal(PhotonNetwork.CurrentRoom.Name, AdventureRoomManager.Instance.CurrentRoom.Server);
        Assert.False(ConnectingVisual.Instance.IsShown);
        Assert.True(Main.photonReady);
    }

    // Job 8: the in-game menu key (the toggle enables its own action) hides the open panel and
    // moves the game between the ship's terminal states.
    [Fact]
    public void TheInGameMenuKeyHidesTheOpenPanelAndMovesBetweenTerminalStates()
    {
        Engine.Reset();
        var machine = new GameObject("GameStateMachine").AddComponent<GameStateMachine>();
        AddState<GSIngame>(machine);
        AddState<GameStateOutbound>(machine);
        AddState<GameStateConstruction>(machine);
        AddState<GameStateCaptainLobby>(machine);
        var toggleObject = new GameObject("ToggleInGameMenu");
        toggleObject.SetActive(false);
        var toggle = toggleObject.AddComponent<ToggleInGameMenu>();
        toggle._toggleGameMenuAction = new InputAction("ToggleInGameMenu");
        toggleObject.SetActive(true);
        var hidden = new List<PanelType>();
        Action<PanelType> previous = RootCanvas.hideAllPanelEvent;
        RootCanvas.hideAllPanelEvent = hidden.Add;
        void Press()
        {
            toggle._toggleGameMenuAction.Trigger(1f);
            toggle._toggleGameMenuAction.Trigger(0f);
        }
        try
        {
            machine.ChangeState<GameStateOutbound>();
            hidden.Clear();
            Press();
            Assert.True(machine.IsInState<GameStateConstruction>());
            Assert.Equal(PanelType.Outbound, hidden[0]);
            Press();
            Assert.True(machine.IsInState<GameStateCaptainLobby>());
            Press();
            Assert.True(machine.IsInState<GameStateConstruction>());
            Assert.Contains(PanelType.SpaceShip, hidden);
        }
        finally
        {
            RootCanvas.hideAllPanelEvent = previous;
        }
    }

    private static T AddState<T>(GameStateMachine machine) where T : GSBase
    {
        var stateObject = new GameObject(typeof(T).Name);
        stateObject.transform.SetParent(machine.transform);
        return stateObject.AddComponent<T>();
    }
}
