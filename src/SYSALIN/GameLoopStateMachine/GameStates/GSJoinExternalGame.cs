using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;
using SYSALIN.Input;
using SYSALIN.Client;
using SYSALIN.Ship.Modules;
using SYSALIN.UI;
using Debug = System.Diagnostics.Debug;
using Hashtable = ExitGames.Client.Photon.Hashtable;
using GameplaySettings = SYSALIN.Game.GameplaySettings;
using RSG;
using UnityEngine.Localization.Settings;
using UnityEngine.SceneManagement;

namespace SYSALIN.GameLoopStateMachine.GameStates
{
/// <summary>
/// Describes the state that joins an external game.
/// </summary>
    public class GSJoinExternalGame : GSBase
    {
        public string _roomToJoin;
        public string _regionToJoin;
        public Room _roomLeft;
        /// <summary>
        /// Leaves the room the client is in, then joins the room of the code (in its region, when
        /// one is set); once in it the game starts. A failed join takes the player back to the room
        /// he left (made again with its settings if it closed when he left), where the game starts
        /// as in a joined room; with no room left, or an empty code, to the play menu.
        /// </summary>
        public override void OnEnter(IState previous)
        {
            base.OnEnter(previous);
            _roomLeft = PhotonNetwork.CurrentRoom;

            if (string.IsNullOrWhiteSpace(_roomToJoin))
            {
                OnJoinRoomFailed(0, "no room code");
            }
            else if (PhotonNetwork.InRoom)
            {
                PhotonNetwork.LeaveRoom(false);
            }
            else if (PhotonNetwork.IsConnectedAndReady)
            {
                JoinExternalRoom();
            }
        }

        void JoinExternalRoom()
        {
            if (!string.IsNullOrEmpty(_regionToJoin) && _regionToJoin != PhotonNetwork.CloudRegion)
            {
                PhotonNetwork.Disconnect();
                return;
            }
            PhotonNetwork.JoinRoom(_roomToJoin);
        }

        bool IsJoining => GameStateMachine.Instance.CurrentState == (IState)this;

        public override void OnConnectedToMaster()
        {
            if (IsJoining && !PhotonNetwork.InRoom)
            {
                JoinExternalRoom();
            }
        }

        public override void OnDisconnected(DisconnectCause cause)
        {
            if (IsJoining)
            {
                PhotonNetwork.ConnectToRegion(_regionToJoin);
            }
        }

        public override void OnJoinedRoom()
        {
            if (IsJoining && PhotonNetwork.CurrentRoom.Name == _roomToJoin)
            {
                GameState.StartGame().Catch(e => OnJoinRoomFailed(0, e.Message));
            }
        }

        public override void OnJoinRoomFailed(short returnCode, string message)
        {
            if (!IsJoining)
            {
                return;
            }
            CgDebug.Log("Failed to join PUN External Game: " + message);
            if (_roomLeft != null && !PhotonNetwork.InRoom)
            {
                _roomToJoin = _roomLeft.Name;
                MatchMaker.Rejoin(_roomLeft);
                _roomLeft = null;
                return;
            }
            StateUtils.ActiveFlow.EnterPlayMenu();
        }

        /// <summary>
        /// Joins the game of this room code (in this region, when one is given) through the game
        /// state machine's join state.
        /// </summary>
        public static void Join(string room, string region)
        {
            var join = GameStateMachine.Instance.GetState<GSJoinExternalGame>();
            join.SetPhotonRoomToJoin(room);
            join.SetRegionToJoin(region);
            GameStateMachine.Instance.ChangeState<GSJoinExternalGame>();
        }

        public void SetPhotonRoomToJoin(string room)
        {
            _roomToJoin = room;
        }

        public void SetRegionToJoin(string region)
        {
            _regionToJoin = region;
        }

        public override void UpdateState()
        {
        }

        public IPromise WaitOnBlockingScreen()
        {
            // Errors from hiding the panel are swallowed so that the promise always resolves.
            return LoadingUI.Instance.HideBlockingPanel().Catch(e => { });
        }
    }
}
