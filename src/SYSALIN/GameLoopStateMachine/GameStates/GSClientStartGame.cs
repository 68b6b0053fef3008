/*
 * Starts joining a game on the client. After the base entry it runs the join sequence: the Vivox
 * room check, the local player's loading screen and a reset of all room door loading.
 */
using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;
using SYSALIN.Input;
using SYSALIN.Client;
using SYSALIN.Ship.Modules;
using UnityEngine.Localization.Settings;
using UnityEngine.SceneManagement;
using SYSALIN.UI;
using Debug = System.Diagnostics.Debug;
using Hashtable = ExitGames.Client.Photon.Hashtable;
using GameplaySettings = SYSALIN.Game.GameplaySettings;
using ClientState = SYSALIN.Client.ClientState;

namespace SYSALIN.GameLoopStateMachine.GameStates
{
/// <summary>
/// Describes the state in which the client starts joining a game.
/// </summary>
    public class GSClientStartGame : Code.Client.Game.GameLoopStateMachine.GameStates.GSStartFlow
    {
        public override void OnEnter(IState previous)
        {
            // The base entry runs first, so whatever it sets up is in place before the join
            // sequence.
            base.OnEnter(previous);
            JoinGameSequence();
        }

        public void JoinGameSequence()
        {
            VivoxSingleton.Instance.CheckVivoxSettingsOnRoomJoined();
            ClientState.LocalPlayer.SetLoadingScreen();
            ModuleDoor.ResetAllRoomDoorLoading();
        }
    }
}
