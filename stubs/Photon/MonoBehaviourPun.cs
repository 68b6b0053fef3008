// Stand-in for Photon PUN 2 (Photon.Pun): MonoBehaviourPun and MonoBehaviourPunCallbacks, the handler that dispatches on the frame loop, pool and settings.
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Photon.Realtime;
using UnityEngine;

namespace Photon.Pun
{
    /// <summary>A MonoBehaviour with a cached photonView (the PhotonView on it or a parent).</summary>
    public class MonoBehaviourPun : MonoBehaviour
    {
        private PhotonView pvCache;

        public PhotonView photonView
        {
            get
            {
                if (pvCache == null)
                {
                    pvCache = PhotonView.Get(this);
                }
                return pvCache;
            }
        }
    }

    /// <summary>
    /// A MonoBehaviourPun that receives every PUN callback as a virtual method while it is
    /// enabled: OnEnable registers it with PhotonNetwork, OnDisable removes it.
    /// </summary>
    public class MonoBehaviourPunCallbacks : MonoBehaviourPun, IConnectionCallbacks, IMatchmakingCallbacks, IInRoomCallbacks, ILobbyCallbacks, IWebRpcCallback, IErrorInfoCallback
    {
        public virtual void OnEnable()
        {
            PhotonNetwork.AddCallbackTarget(this);
        }

        public virtual void OnDisable()
        {
            PhotonNetwork.RemoveCallbackTarget(this);
        }

        public virtual void OnConnected()
        {
        }

        public virtual void OnLeftRoom()
        {
        }

        public virtual void OnMasterClientSwitched(Player newMasterClient)
        {
        }

        public virtual void OnCreateRoomFailed(short returnCode, string message)
        {
        }

        public virtual void OnJoinRoomFailed(short returnCode, string message)
        {
        }

        public virtual void OnCreatedRoom()
        {
        }

        public virtual void OnJoinedLobby()
        {
        }

        public virtual void OnLeftLobby()
        {
        }

        public virtual void OnDisconnected(DisconnectCause cause)
        {
        }

        public virtual void OnRegionListReceived(RegionHandler regionHandler)
        {
        }

        public virtual void OnRoomListUpdate(List<RoomInfo> roomList)
        {
        }

        public virtual void OnJoinedRoom()
        {
        }

        public virtual void OnPlayerEnteredRoom(Player newPlayer)
        {
        }

        public virtual void OnPlayerLeftRoom(Player otherPlayer)
        {
        }

        public virtual void OnJoinRandomFailed(short returnCode, string message)
        {
        }

        public virtual void OnConnectedToMaster()
        {
        }

        public virtual void OnRoomPropertiesUpdate(Hashtable propertiesThatChanged)
        {
        }

        public virtual void OnPlayerPropertiesUpdate(Player targetPlayer, Hashtable changedProps)
        {
        }

        public virtual void OnFriendListUpdate(List<FriendInfo> friendList)
        {
        }

        public virtual void OnCustomAuthenticationResponse(Dictionary<string, object> data)
        {
        }

        public virtual void OnCustomAuthenticationFailed(string debugMessage)
        {
        }

        public virtual void OnWebRpcResponse(OperationResponse response)
        {
        }

        public virtual void OnLobbyStatisticsUpdate(List<TypedLobbyInfo> lobbyStatistics)
        {
        }

        public virtual void OnErrorInfo(ErrorInfo errorInfo)
        {
        }
    }

    /// <summary>
    /// The pool PhotonNetwork.Instantiate uses by default: prefabs by name from ResourceCache
    /// (register them there, or through the engine's Resources where it has them), instantiated
    /// inactive so PUN can set the views up before they wake.
    /// </summary>
    public class DefaultPool : IPunPrefabPool
    {
        public readonly Dictionary<string, GameObject> ResourceCache = new Dictionary<string, GameObject>();

        public GameObject Instantiate(string prefabId, Vector3 position, Quaternion rotation)
        {
            if (!ResourceCache.TryGetValue(prefabId, out GameObject prefab) || prefab == null)
            {
                prefab = Resources.Load<GameObject>(prefabId);
                if (prefab == null)
                {
                    Debug.LogError("DefaultPool failed to load \"" + prefabId + "\". Make sure it's in a \"Resources\" folder (Resources.Register) or in PhotonNetwork.PrefabPool's ResourceCache.");
                    return null;
                }
                ResourceCache[prefabId] = prefab;
            }
            bool wasActive = prefab.activeSelf;
            if (wasActive)
            {
                prefab.SetActive(false);
            }
            GameObject instance = UnityEngine.Object.Instantiate(prefab, position, rotation);
            if (wasActive)
            {
                prefab.SetActive(true);
            }
            return instance;
        }

        public void Destroy(GameObject gameObject)
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }

    /// <summary>
    /// PUN's settings asset: the AppSettings used by ConnectUsingSettings and a few switches.
    /// </summary>
    public class ServerSettings : ScriptableObject
    {
        [SerializeField] public AppSettings AppSettings = new AppSettings();
        [SerializeField] public string DevRegion;
        public PunLogLevel PunLogging = PunLogLevel.ErrorsOnly;
        public bool EnableSupportLogger;
        public bool RunInBackground = true;
        public bool StartInOfflineMode;
        public List<string> RpcList = new List<string>();

        public void UseCloud(string cloudAppid, string code = "")
        {
            AppSettings.AppIdRealtime = cloudAppid;
            AppSettings.Server = null;
            AppSettings.FixedRegion = string.IsNullOrEmpty(code) ? null : code;
        }

        public static bool IsAppId(string val)
        {
            return Guid.TryParse(val, out _);
        }

        public static string BestRegionSummaryInPreferences
        {
            get { return PhotonNetwork.BestRegionSummaryInPreferences; }
        }

        public static void ResetBestRegionCodeInPreferences()
        {
            PhotonNetwork.BestRegionSummaryInPreferences = null;
        }
    }
}

namespace Photon.Realtime
{
    /// <summary>
    /// Keeps a LoadBalancingClient serviced: each frame its Update dispatches what is due.
    /// </summary>
    public class ConnectionHandler : MonoBehaviour
    {
        public LoadBalancingClient Client { get; set; }

        public bool DisconnectAfterKeepAlive;

        public int KeepAliveInBackground = 60000;

        public bool ApplyDontDestroyOnLoad = true;

        public static bool AppQuits;

        /// <summary>Kept as set; region lists are not fetched on this machine.</summary>
        public static bool GetRegionListNoAlloc { get; set; }

        /// <summary>Forgets cached region pings; none are cached on this machine.</summary>
        public static void ResetPingCache()
        {
        }

        public void StartFallbackSendAckThread()
        {
        }

        public void StopFallbackSendAckThread()
        {
        }
    }
}

namespace Photon.Pun
{
    /// <summary>
    /// The hidden object ("PhotonMono") that services PhotonNetwork's client on the frame loop:
    /// callbacks of connects, joins and leaves fire in its Update. Made on first use, kept across
    /// scene loads.
    /// </summary>
    public class PhotonHandler : ConnectionHandler
    {
        private static PhotonHandler instance;

        internal static PhotonHandler Instance => instance;

        internal static void EnsureExists()
        {
            if (instance != null)
            {
                return;
            }
            GameObject go = new GameObject("PhotonMono");
            go.hideFlags = HideFlags.HideInHierarchy;
            instance = go.AddComponent<PhotonHandler>();
            instance.Client = PhotonNetwork.NetworkingClient;
            UnityEngine.Object.DontDestroyOnLoad(go);
        }

        protected void Update()
        {
            if (PhotonNetwork.IsMessageQueueRunning)
            {
                PhotonNetwork.NetworkingClient.Service();
            }
        }

        protected void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }
    }
}
