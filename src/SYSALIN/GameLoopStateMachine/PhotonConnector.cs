using System.Linq;
using System.Threading.Tasks;
using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;
using SYSALIN.GameLoopStateMachine.GameStates;
using UnityEngine;

namespace SYSALIN.GameLoopStateMachine
{
    /// <summary>
    /// Connects to Photon with the project's settings when its scene starts, and hands the loading
    /// state the task that completes once the master server is reached.
    /// </summary>
    public class PhotonConnector : MonoBehaviourPunCallbacks
    {
        [SerializeField] public GSLoading loadingState;

        public TaskCompletionSource<bool> _connected;

        public void Start()
        {
            _connected = new TaskCompletionSource<bool>();
            if (loadingState != null)
            {
                loadingState.PhotonConnectTask = _connected.Task;
            }

            if (PhotonNetwork.IsConnected)
            {
                _connected.TrySetResult(true);
                return;
            }

            PhotonNetwork.ConnectUsingSettings();
        }

        /// <summary>
        /// The connect of the scene's start goes on into the game's own room (a one-player room until
        /// others join it), unless the game went into the lobby or a room by then.
        /// </summary>
        public override void OnConnectedToMaster()
        {
            base.OnConnectedToMaster();
            if (_connected != null && !_connected.Task.IsCompleted && PhotonNetwork.NetworkClientState == ClientState.ConnectedToMasterServer)
            {
                PhotonNetwork.CreateRoom(null);
            }
            _connected?.TrySetResult(true);
        }

        /// <summary>
        /// A room this client creates lists its host (PlayFab id, platform, nickname) in the lobby,
        /// so that players who blocked the host can leave it out; kept in step with the host's own
        /// properties, which sign-in may set later.
        /// </summary>
        public override void OnCreatedRoom()
        {
            base.OnCreatedRoom();
            PublishHost();
        }

        public override void OnPlayerPropertiesUpdate(Player targetPlayer, Hashtable changedProps)
        {
            base.OnPlayerPropertiesUpdate(targetPlayer, changedProps);
            if (targetPlayer.IsLocal)
            {
                PublishHost();
            }
        }

        static void PublishHost()
        {
            var room = PhotonNetwork.CurrentRoom;
            if (room == null || !PhotonNetwork.IsMasterClient)
            {
                return;
            }

            var local = PhotonNetwork.LocalPlayer;
            var host = new Hashtable
            {
                { CloneStarConstants.RP_HOST_PLAYFAB_ID, local.CustomProperties[Utils.ClientNetwork.PlayFabProperty] },
                { CloneStarConstants.RP_HOST_PLATFORM_NAME, local.CustomProperties[Utils.ClientNetwork.PlatformProperty] },
                { CloneStarConstants.RP_HOST_PLATFORM_ID, local.CustomProperties[Utils.ClientNetwork.PlatformProperty] },
                { CloneStarConstants.RP_HOST_NAME, local.NickName },
            };
            room.SetCustomProperties(host);
            room.SetPropertiesListedInLobby((room.PropertiesListedInLobby ?? new string[0]).Union(host.Keys.Cast<string>()).ToArray());
        }

        public override void OnDisconnected(DisconnectCause cause)
        {
            base.OnDisconnected(cause);
            Debug.LogWarning($"[{nameof(PhotonConnector)}] disconnected: {cause}");
        }
    }
}
