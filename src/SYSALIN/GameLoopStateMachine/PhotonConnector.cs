using System.Threading.Tasks;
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

        public override void OnConnectedToMaster()
        {
            base.OnConnectedToMaster();
            _connected?.TrySetResult(true);
        }

        public override void OnDisconnected(DisconnectCause cause)
        {
            base.OnDisconnected(cause);
            Debug.LogWarning($"[{nameof(PhotonConnector)}] disconnected: {cause}");
        }
    }
}
