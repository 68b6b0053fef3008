using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;

public static partial class MatchMaker
{
    private static readonly List<IInRoomCallbacks> _inRoomCallbackTargets = new List<IInRoomCallbacks>();
    private static InRoomForwarder _inRoomForwarder;

    /// <summary>
    /// Raised when a matchmaking terminal stops (is disabled or destroyed).
    /// </summary>
    public static event Action TerminalDied;

    /// <summary>
    /// The room callbacks the matchmaker passes on (such as its terminals); it hears the room
    /// from the first time the list is read.
    /// </summary>
    public static List<IInRoomCallbacks> InRoomCallbackTargets
    {
        get
        {
            if (_inRoomForwarder == null)
            {
                _inRoomForwarder = new InRoomForwarder();
                PhotonNetwork.AddCallbackTarget(_inRoomForwarder);
            }

            return _inRoomCallbackTargets;
        }
    }

    /// <summary>
    /// Tells that a matchmaking terminal stopped.
    /// </summary>
    public static void EventTerminalDied()
    {
        TerminalDied?.Invoke();
    }

    /// <summary>
    /// The local player while in the room of this id; null otherwise.
    /// </summary>
    public static Player FindLocalPlayer(string roomId)
    {
        if (!PhotonNetwork.InRoom || PhotonNetwork.CurrentRoom == null || string.IsNullOrEmpty(roomId) || PhotonNetwork.CurrentRoom.Name != roomId)
        {
            return null;
        }

        return PhotonNetwork.LocalPlayer;
    }

    /// <summary>
    /// Passes each room callback to the targets (a copy of the list, so a target may leave
    /// while told).
    /// </summary>
    private class InRoomForwarder : IInRoomCallbacks
    {
        public void OnPlayerEnteredRoom(Player newPlayer)
        {
            foreach (var target in _inRoomCallbackTargets.ToArray())
            {
                target.OnPlayerEnteredRoom(newPlayer);
            }
        }

        public void OnPlayerLeftRoom(Player otherPlayer)
        {
            foreach (var target in _inRoomCallbackTargets.ToArray())
            {
                target.OnPlayerLeftRoom(otherPlayer);
            }
        }

        public void OnRoomPropertiesUpdate(Hashtable propertiesThatChanged)
        {
            foreach (var target in _inRoomCallbackTargets.ToArray())
            {
                target.OnRoomPropertiesUpdate(propertiesThatChanged);
            }
        }

        public void OnPlayerPropertiesUpdate(Player targetPlayer, Hashtable changedProps)
        {
            foreach (var target in _inRoomCallbackTargets.ToArray())
            {
                target.OnPlayerPropertiesUpdate(targetPlayer, changedProps);
            }
        }

        public void OnMasterClientSwitched(Player newMasterClient)
        {
            foreach (var target in _inRoomCallbackTargets.ToArray())
            {
                target.OnMasterClientSwitched(newMasterClient);
            }
        }
    }
}
