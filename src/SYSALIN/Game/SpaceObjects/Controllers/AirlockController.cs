/*
 * Routes airlock requests through the Photon room: the public request methods, the [PunRPC]
 * handlers and the serialization hooks each pass their arguments unchanged to a matching Core
 * method of this partial class. The RPC handlers take an integer airlock index and the sender's
 * PhotonMessageInfo rather than an Airlock reference. Awake turns the component off on instances
 * whose PhotonView is not locally owned. OnEnable and OnDisable add and remove the Photon callback
 * target. The IInRoomCallbacks handlers do nothing.
 */
using SYSALIN.Ship.Hull;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using ExitGames.Client.Photon;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Client.Ship;


namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    ///  Runs airlock behavior between clients and the master client
    /// </summary>
    public partial class AirlockController : MonoBehaviour, IPunObservable, IInRoomCallbacks
    {
        public PhotonView                         photonView;
        public List<SYSALIN.Client.Ship.Airlock>       airlocks;
        /// <summary>
        /// Each read calls GetAirlocksOrEmpty instead of returning the airlocks field directly.
        /// </summary>
        public IEnumerable<SYSALIN.Client.Ship.Airlock> Airlocks
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetAirlocksOrEmpty(); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Awake()
        {
            // Non-owners stop here before OnEnable runs, so they never register whatever
            // AddPhotonCallbackTarget sets up.
            if (!photonView.IsMine)
            {
                enabled = false;
                return;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnEnable()
        {
            // Paired with RemovePhotonCallbackTarget in OnDisable, so a change to one side needs
            // the same change on the other.
            AddPhotonCallbackTarget();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDisable()
        {
            RemovePhotonCallbackTarget();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterAirlock(SYSALIN.Client.Ship.Airlock airlock)
        {
            RegisterAirlockCore(airlock);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RequestAirlockSafety(SYSALIN.Client.Ship.Airlock airlock, bool safetyOn)
        {
            RequestAirlockSafetyCore(airlock, safetyOn);
        }

        /// <summary>
        /// Request an open door to the Master Client. Master Client will check if it is possible
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RequestAirlockDoorOpen(SYSALIN.Client.Ship.Airlock airlock, AirlockDoorType type, bool open)
        {
            RequestAirlockDoorOpenCore(airlock, type, open);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RequestStartPressurization(SYSALIN.Client.Ship.Airlock airlock, AirlockPressurizationType type)
        {
            RequestStartPressurizationCore(airlock, type);
        }

        /// <summary>
        /// Photon invokes this by method name, so renaming it breaks the remote calls. The airlock
        /// arrives as an int because an Airlock object is not a type PUN can send, and info
        /// identifies the sending player.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [PunRPC]
        public void NetworkAirlockOpenRequest(int index, AirlockDoorType type, bool open, PhotonMessageInfo info)
        {
            NetworkAirlockOpenRequestCore(index, type, open, info);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [PunRPC]
        public void NetworkSafetyRequest(int index, bool safetyOn, PhotonMessageInfo info)
        {
            NetworkSafetyRequestCore(index, safetyOn, info);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [PunRPC]
        public void NetworkStartPressurization(int index, AirlockPressurizationType type, PhotonMessageInfo info)
        {
            NetworkStartPressurizationCore(index, type, info);
        }

        /// <summary>
        /// PUN calls this for an observed view: stream.IsWriting is true on the owner and false on
        /// every receiver.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            OnPhotonSerializeViewCore(stream, info);
        }

        /// <summary>
        /// Values written here are read back by position, so ReadStreamCore must receive the same
        /// values, in the same order and of the same types.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteStream(PhotonStream stream)
        {
            WriteStreamCore(stream);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReadStream(PhotonStream stream)
        {
            ReadStreamCore(stream);
        }

        /// <summary>
        /// Left empty, along with the other four room callbacks below: players joining or leaving,
        /// property changes and a master switch have no effect on this controller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPlayerEnteredRoom(Photon.Realtime.Player newPlayer)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPlayerLeftRoom(Photon.Realtime.Player otherPlayer)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRoomPropertiesUpdate(Hashtable propertiesThatChanged)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPlayerPropertiesUpdate(Photon.Realtime.Player targetPlayer, Hashtable changedProps)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnMasterClientSwitched(Photon.Realtime.Player newMasterClient)
        {

        }
    }
}
