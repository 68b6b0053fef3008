/*
 * Owns every active build process on this client and keeps them in step across the Photon room.
 * Requests to build from a build box, take down a module or upgrade one are sent as RPCs to all
 * clients, and each client's handler creates the matching process and adds it to the list. Update
 * then advances every process once per frame and removes those that called FinishProcess. The
 * observed view also streams the whole list: readers match each entry to a socket, create any
 * process they lack, then let it read its own payload.
 */
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Client.Utils;
using SYSALIN.Input;
using SYSALIN.Objects;
using SYSALIN.Game;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Object;
using Photon.Pun;
using System.Collections.Generic;
using Opsive.UltimateCharacterController.Physics;
using UnityEngine;
using Gameplay.Carryables;
using Logger = SYSALIN.Debug;

namespace SYSALIN.Client.Player.Interactions.Build
{
    public partial class BuildProcessController : MonoBehaviourPun, IPunObservable
    {
        /// <summary>
        /// Seconds every process spends in Waiting before switching to Working.
        /// </summary>
        public const float MIN_CONSTRUCT_WAIT_DURATION = 1f;
        /// <summary>
        /// Seconds a finished deconstruction lingers in Completing on calls after its result has
        /// been applied.
        /// </summary>
        public const float POST_DECONSTRUCT_DURATION = 3.25f;
        /// <summary>
        /// Linger limit for completing constructions (doubled while a build box is held) and for
        /// upgrades after their result has been applied.
        /// </summary>
        public const float POST_CONSTRUCT_DURATION = 3.25f;
        
        /// <summary>
        /// Processes advanced each frame. Removal happens only after the Update loop, because
        /// removing inside the foreach would break the enumerator.
        /// </summary>
        public readonly List<BuildProcess> _buildProcesses = new();
        public static BuildProcessController _instance;
        public static BuildProcessController Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => BuildProcessController._instance;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => BuildProcessController._instance = value;
        }

        /// <summary>
        /// Raised right after either RPC handler adds a process; processes recreated from the
        /// stream do not raise it.
        /// </summary>
        public Action<BuildProcess> BuildStart;
        /// <summary>
        /// Raised when a process asks to finish, before it is actually removed at the end of the
        /// current Update.
        /// </summary>
        public Action<BuildProcess> BuildComplete;
        
        /// <summary>
        /// Reused snapshot for writing, cleared and refilled on every write so no new list is
        /// allocated.
        /// </summary>
        public readonly List<BuildProcess> _serializedProcesses = new();
        
        /// <summary>
        /// Processes finished during this frame. A process finished twice is queued twice, and the
        /// second Remove finds nothing.
        /// </summary>
        public readonly List<BuildProcess> _processesToRemove = new();
        
        //
        // Awake
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Awake()
        {
            Instance = this;
        }
        
        //
        // OnDestroy
        // OnDisable
        // OnEnable
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDestroy() => Instance = null;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDisable() => this.enabled = false;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnEnable() => this.enabled = true;
        
        //
        // Update
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
        {
            // Run may reach FinishProcess, which only queues the process, so the list is not
            // changed while it is enumerated.
            foreach(BuildProcess process in this._buildProcesses)
                process.Run();
            
            foreach(BuildProcess process in this._processesToRemove)
                this._buildProcesses.Remove(process);
            
            this._processesToRemove.Clear();
        }
        
        /// <summary>
        /// Sends only the build box's view ID; every client, this one included, resolves it to its
        /// own copy of the box.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TriggerBuildBoxConstruction(BuildBox buildBox)
        {
            // Call BuildBoxConstructionInternal RPC to all clients
            this.photonView.RPC(nameof (TriggerBuildBoxConstructionInternal), RpcTarget.All, buildBox.photonView.ViewID);
        }
        
        /// <summary>
        /// Runs on every client. The box's type data names a socket manager and a build mode, and
        /// the mode's type index picks the socket inside that manager. A socket that already has a
        /// construction process rejects the request. Otherwise a Waiting construction process is
        /// created for the sender and added to the list.
        /// </summary>
        [PunRPC]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TriggerBuildBoxConstructionInternal(int buildBoxViewID, PhotonMessageInfo info)
        {
            // find the build box by its photon view id sent through above
            BuildBox buildBox = LocalRPCToGlobalRefs.FindObjectWithViewID<BuildBox>(buildBoxViewID);
            
            buildBox.TypeId.TryGet(out TypeId typeId);
            
            // Example: a build mode whose type index is 2 selects the third entry of the manager's
            // Sockets array.
            long traitIndex = TypeIdManager.Instance.GetTypeIndex(typeId.buildSocketQuery.BuildMode);
            
            BuildSocketManager socketManager = LocalRPCToGlobalRefs.FindObjectWithViewID<BuildSocketManager>(typeId.buildSocketViewID);

            BuildSocket targetSocket = socketManager.Sockets[(int) traitIndex];
            
            if (targetSocket.ConstructionProcess is not null)
            {
                Logger.LogWarning($"Attempting to construct more than one module within the same process, invalid request has been discarded (Socket Object : {targetSocket.gameObject.name})");
                // Destroy build box if spectator for immediate visual feedback
                if (Gameplay.CGPlayer.Local.IsSpectator)
                {
                    buildBox._itemView.Item.Take(1);
                }
                return;
            }
            
            if (buildBox is not null)
            {
                // Increments the local profile's counter on every client that receives the RPC,
                // not only on the requester's.
                Profile.Profile.Local.TotalGridsConstructed.Value++;
            }

            // Created in Waiting with a zero timer; SetState then runs EnterWaiting, which marks
            // the target socket and its linked socket as Building.
            ConstructionProcess process = new(this, info.Sender.ActorNumber, 
                targetSocket, ConstructionState.Waiting, 0f, typeId, buildBox);
            
            process.SetState(ConstructionState.Waiting);

            // Clients that do not own the box's view destroy their copy. The owner keeps it, takes
            // it out of the player's item views, uses its view ID as the process ID and parents it
            // under this controller.
            if (!buildBox.photonView.IsMine)
            {
                Destroy(buildBox.gameObject);
            }
            else
            {
                PlayerState.DeregisterItemView(buildBox._itemView);
                process.Id = buildBox._itemView.ViewID;
                buildBox._itemView.Transform.SetParent(this.transform);
                // The last two assignments override the first two, leaving the box at this
                // controller's origin with no rotation relative to it.
                buildBox._itemView.Transform.position = buildBox._itemView.Transform.localPosition;
                buildBox._itemView.Transform.rotation = buildBox._itemView.Transform.localRotation;
                buildBox._itemView.Transform.localPosition = Vector3.zero;
                buildBox._itemView.Transform.localRotation = Quaternion.identity;
            }
            this._buildProcesses.Add(process);
            BuildStart?.Invoke(process);
        }
        
        [PunRPC]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SendConstructResult(ConstructResult constructResult)
        {
            // Each entry's new XP value is handed to the XP manager of the profile looked up by
            // that entry's player ID.
            foreach (Player.PlayerResult playerResult in constructResult.playerResults)
            {
                Profile.Profile.GetProfileOrGuest(playerResult.playerId).XPManager.SetXP(playerResult.newXp, true);
            }
        }

        /// <summary>
        /// Runs on every client. A missing module is logged and ignored, and a socket that already
        /// has any process is ignored silently, so repeated requests yield one process. SetState is
        /// not called, so the process starts in Waiting without running EnterWaiting.
        /// </summary>
        [PunRPC]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeconstructModuleInternal(int moduleViewId, PhotonMessageInfo info)
        {
            Photon.Realtime.Player photonPlayer = info.Sender;
            
            CellModule cellModule = LocalRPCToGlobalRefs.FindObjectWithViewID<CellModule>(moduleViewId);
            if (cellModule is null)
            {
                Logger.LogError($"Deconstructing Module is NULL with viewId: {moduleViewId}");
                return;
            }
            
            Logger.Log($"Deconstructing viewID: {moduleViewId}");

            if (!IsWorkingOnSocket(cellModule.ParentSocket))
            {
                var process = new DeconstructionProcess(this, photonPlayer.ActorNumber, 
                    cellModule.ParentSocket, ConstructionState.Waiting, 0f, cellModule);
                this._buildProcesses.Add(process);
                BuildStart?.Invoke(process);
            }
        }
        
        /// <summary>
        /// Same flow as DeconstructModuleInternal but creates an UpgradeProcess, and is likewise
        /// skipped when the socket already has a process.
        /// </summary>
        [PunRPC]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpgradeModuleInternal(int moduleViewId, PhotonMessageInfo info)
        {
            Photon.Realtime.Player photonPlayer = info.Sender;
            CellModule cellModule = LocalRPCToGlobalRefs.FindObjectWithViewID<CellModule>(moduleViewId);
            if (cellModule is null)
            {
                Logger.LogError($"Upgrading Module is NULL with viewId: {moduleViewId}");
                return;
            }

            if (!IsWorkingOnSocket(cellModule.ParentSocket))
            {
                var process = new UpgradeProcess(this, photonPlayer.ActorNumber, 
                    cellModule.ParentSocket, ConstructionState.Waiting, 0f, cellModule);
                this._buildProcesses.Add(process);
                BuildStart?.Invoke(process);
            }
        }
        
        /// <summary>
        /// Compares socket references, so any kind of process counts, including finished ones still
        /// queued for removal this frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsWorkingOnSocket(BuildSocket socket) => this._buildProcesses.Exists(x => x.Socket == socket);
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsDeconstructingModule(CellModule module) => this._buildProcesses.Exists(x =>
            x is DeconstructionProcess deconstructionProcess
            && deconstructionProcess.Module == module);
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsUpgradingModule(CellModule module) => this._buildProcesses.Exists(x =>
            x is UpgradeProcess upgradeProcess
            && upgradeProcess.Module == module);

        /// <summary>
        /// Removal waits for the end of the current Update, so BuildComplete listeners still find
        /// the process in the list. A construction process that still references its build box has
        /// that box destroyed here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FinishProcess(BuildProcess buildProcess)
        {
            this._processesToRemove.Add(buildProcess);
            BuildComplete?.Invoke(buildProcess);
            
            if (buildProcess is ConstructionProcess constructionProcess && constructionProcess.BuildBox is not null)
            {
                constructionProcess.BuildBox.Destroy(BuildBox.BuildBoxDestroyType.Construct);
            }
        }

        /// <summary>
        /// Makes no local check; each receiving client's DeconstructModuleInternal decides whether
        /// a process is created.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeconstructModule(CellModule module)
        {
            // Request RPC
            this.photonView.RPC(nameof (DeconstructModuleInternal), RpcTarget.All, module.photonView.ViewID);
        }
        
        /// <summary>
        /// Checks only this client's list before sending. Each receiver checks its own list again,
        /// so a process started there in the meantime still blocks the upgrade on that client.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool TryUpgradeModule(CellModule module)
        {
            // A module already being built, taken down or upgraded is not upgraded again.
            if (module == null || IsWorkingOnSocket(module.ParentSocket))
                return false;

            this.photonView.RPC(nameof (UpgradeModuleInternal), RpcTarget.All, module.photonView.ViewID);
            return true;
        }

        #region PhotonSerialization
        /// <summary>
        /// Called by Photon for the observed view; writer and readers rely on the same field order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            if (stream.IsWriting)
                this.WriteStream(stream, info);
            else
                this.ReadStream(stream, info);
        }
        
        /// <summary>
        /// For each process the stream carries, in order: type, state, timer, requester, socket
        /// code, then the process's own payload. Example: a single construction process writes the
        /// count 1, then 0 for Create, its state as an integer, the timer, the actor number, the
        /// socket code, and its box's serialized item view or an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteStream(PhotonStream stream, PhotonMessageInfo info)
        {
            this._serializedProcesses.Clear();
            this._serializedProcesses.AddRange(this._buildProcesses);

            stream.SendNext(this._serializedProcesses.Count);
            for (int index = 0; index < this._serializedProcesses.Count; ++index)
            {
                stream.SendNext((int) this._serializedProcesses[index].Type);
                stream.SendNext((int) this._serializedProcesses[index].ConstructionState);
                stream.SendNext(this._serializedProcesses[index].StateTimer);
                stream.SendNext(this._serializedProcesses[index].RequesterActorId);
                stream.SendNext(this._serializedProcesses[index].Socket.Serialize());
                this._serializedProcesses[index].OnPhotonSerializeView(stream, info);
            }
        }
        
        /// <summary>
        /// Reads what WriteStream sent. Each entry is resolved to a hull socket, and the process
        /// already on that socket is reused; a new one is created from the received type only when
        /// none exists. Processes not named in the stream are left alone. SetState runs the
        /// received state's Enter hook on every read, whether or not the state changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReadStream(PhotonStream stream, PhotonMessageInfo info)
        {
            // go through the current build processes
            
            int? serializedCount = (int?) stream.ReceiveNext();
            
            // A null count stops reading the rest of this packet.
            if (!serializedCount.HasValue)
                return;
            
            for (int index = 0; index < serializedCount.Value; ++index)
            {
                BuildType? type = (BuildType?) (int?) stream.ReceiveNext();
                ConstructionState? state = (ConstructionState?) (int?) stream.ReceiveNext();
                float? numberableElapsed = (float?) stream.ReceiveNext();
                int? requesterActorId = (int?) stream.ReceiveNext();
                string serializedSocket = (string) stream.ReceiveNext();

                // An entry missing any common field is logged and skipped.
                if (!type.HasValue || !state.HasValue || !numberableElapsed.HasValue || !requesterActorId.HasValue || string.IsNullOrEmpty(serializedSocket))
                {
                    Logger.LogError("INVALID STREAM: " + type.HasValue + "-" + state.HasValue + "-" + numberableElapsed.HasValue + "-" + requesterActorId.HasValue + "-" + serializedSocket);
                    continue;
                }
                
                // socket
                BuildSocket.ParseFromCode(serializedSocket, out PlayerType playerType, out string moduleId, out string hullId, out BuildMode buildMode);
                // The socket comes from the hull named in the code, indexed by build mode, so
                // entries with the same code find the same socket object.
                Hull hull = Hull.GetOrCreateFromID(playerType, hullId);
                BuildSocket socket = hull.Sockets[(int) buildMode];
                
                // find the existing build process in the controller using the found build socket
                BuildProcess process = this._buildProcesses.Find(b => 
                        ReferenceEquals(b.Socket, socket)
                    );

                if (process is null)
                {
                    switch (type)
                    {
                        case BuildType.Create:
                            break;
                        
                        case BuildType.Deconstruct:
                            break;
                        
                        case BuildType.Upgrade:
                            break;
                        
                        // Any type other than Create, Deconstruct or Upgrade, Construct included,
                        // is logged and the entry skipped.
                        default:
                            Logger.LogError($"UNKNOWN TYPE {type}");
                            continue;
                    }

                    switch (type)
                    {
                        case BuildType.Create:
                            // Recreated processes take the received state and timer. A
                            // construction process gets its box, and a deconstruction process its
                            // module, only from the payload read afterwards.
                            process = new ConstructionProcess(this, requesterActorId.Value, 
                                socket, state.Value, numberableElapsed.Value);
                            break;
                        
                        case BuildType.Upgrade:
                            // An upgrade's module is looked up from requester, socket and build
                            // mode, because UpgradeProcess reads nothing from the stream.
                            CellModule module = CellModule.GetModuleFromBuildMode(requesterActorId.Value,
                                socket, buildMode);
                            
                            process = new UpgradeProcess(this, requesterActorId.Value,
                                socket, state.Value, numberableElapsed.Value, module);
                            break;
                        
                        case BuildType.Deconstruct:
                            process = new DeconstructionProcess(this, requesterActorId.Value,
                                socket, state.Value, numberableElapsed.Value);
                            break;
                    }
                    
                    this._buildProcesses.Add(process);
                    
                }
                
                // Runs the received state's Enter hook, so side effects such as socket state
                // changes also happen on receiving clients, and they repeat on every packet.
                process.SetState(state.Value);
                
                process!.OnPhotonSerializeView(stream, info);
            }
        }
        #endregion
    }
}
