using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Game;
using SYSALIN.Game.Player;
using SYSALIN.Objects;
using SYSALIN.Ship;
using SYSALIN.Ship.Hull;
using SYSALIN.Space;
using Gameplay.Carryables;
using Gameplay.SpacePlatforms;
using Gameplay.Ship.VoidJump;
using Gameplay.Tags;
using Gameplay.Utilities;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Module that pulls nearby items into attached CarryablesSockets.
    /// </summary>
    public partial class CarryableAttractor : MonoBehaviourPun, IStatCollectionHolder, ITaggable, IInRoomCallbacks
    {
        public static bool VERBOSE;
        public const bool ADD_LINK = true;
        public const bool REMOVE_LINK = false;


        public RepeatEventScheduler.RepeatEventHandle _searchHandle;



        public RepeatEventScheduler.RepeatEventHandle _raycastsHandle;

        public const float ITEM_SEARCH_INTERVAL = 0.25f;
        public const float ITEM_SEARCH_INITIAL_DELAY = 0.5f;
        public const float ATTRACTED_OBJECTS_RAYCAST_INTERVAL = 0.5f;

        public const int TARGET_MASK = 134218816;

        public bool _isVoidJumping = false;

        public SpacePlatform _platform = null;

        public bool _isAttractorActive = false;
        public UnityEvent OnItemCaptured;
        public UnityEvent OnSocketsFull;

        /// <summary>
        /// Invoked from ItemEnteredSocketDetailed.
        /// Parameters have the following order: new carrier, carryable, old carrier
        /// </summary>
        public Action<ICarrier, CarryableObject, ICarrier> ItemCapturedDetailed;

        /// <summary>
        /// Object used to determine from which distances, raycast hitpoints, and types of collision are accepted for objects to get attracted.
        /// </summary>
        [SerializeField]
        public CarryablesSocketProvider _carryablesSocketProvider;


        /// <summary>
        /// Transform that provides the position and direction from where the objects get attracted.
        /// </summary>
        [SerializeField]
        public Transform _attractPoint;


        /// <summary>
        /// Controls the angle of the cone that determines if objects are close enough to trigger the Attractor. In degree. 360 degrees would make the Attractor attract objects from any direction regardless of it's facing direction.
        /// </summary>
        [SerializeField]
        public float _coneAngle = 40;


        /// <summary>
        /// Controls the catch radius of the Attractor. This can be used for determining the distance at which objects will be captured by the attractor. E.g. Increasing the value will make objects get captured at a farther distance from the attractor.
        /// </summary>
        [Tooltip(
            "Controls the catch radius of the Attractor. This can be used for determining the distance at which objects will be captured by the attractor. E.g. Increasing the value will make objects get captured at a farther distance from the attractor.")]
        [SerializeField]
        public float _catchRadius = 1;


        /// <summary>
        /// Controls the maximum range of the Attractor. This can be used for adjusting how far the attractor can reach to pull objects. E.g. Increasing the value will extend the Attractor's range, enabling it to attract objects from a greater distance.
        /// </summary>
        [Tooltip(
            "Controls the maximum range of the Attractor. This can be used for adjusting how far the attractor can reach to pull objects. E.g. Increasing the value will extend the Attractor's range, enabling it to attract objects from a greater distance.")]
        [FormerlySerializedAs("_maxRange")] [SerializeField]
        public ModifiableFloat MaxRange;

        [Tooltip("Gives extra buffer past MaxRange, so that the items aren't lost quickly after grabbing them")]
        public float BufferRange = 2;

        /// <summary>
        /// Controls the pull velocity of the Attractor. This can be used for adjusting the speed at which objects are attracted. E.g. Increasing the value will make objects move towards the Attractor faster.
        /// </summary>
        [Tooltip(
            "Controls the pull velocity of the Attractor. This can be used for adjusting the speed at which objects are attracted. E.g. Increasing the value will make objects move towards the Attractor faster.")]
        [SerializeField]
        public ModifiableFloat _pullVelocity = new ModifiableFloat(3);


        [SerializeField]
        public float _inheritVelocityValue = .55f;


        [SerializeField]
        public bool _attractsSectorObjects = false;

        [SerializeField]
        public bool _attractsOwnPlatformObjects = true;

        public List<CarryableObject> AttractObjectList;

        public List<CarryableAttractorLink> AttractorLinks = new List<CarryableAttractorLink>();

        // data
        public StatTagCollection stats = new StatTagCollection();

        // components 
        public CubicBezierCurve pathCurve;

        [SerializeField]
        public CsTag[] csTags = new CsTag[0];


        public bool subscribedToSocketsRemoval;

        public Transform HolderTransform
        {
            get;
            private set;
        }

        public StatTagCollection Stats => stats;

        public CsTag[] CsTags => csTags;

        public void Awake()
        {
            HolderTransform = transform.parent;
            if (HolderTransform.TryGetComponent(out IHasDoorway hd) == false)
            {
                Log.Error("ThrustWrench: Expected to be placed on a transform with a IHasDoorway component!");
                return;
            }

            hd.OnDoorwayBecameReady += () =>
            {
                _platform = SpacePlatformSystem.Instance.GetPlatformAtPosition(HolderTransform.position);
                _carryablesSocketProvider.LocalSockets = HolderTransform.GetComponentsInChildren<CarryablesSocket>();
                if (_carryablesSocketProvider.LocalSockets.Length == 0)
                {
                    this.EnableAttraction();
                    return;
                }

                foreach (CarryablesSocket s in _carryablesSocketProvider.LocalSockets)
                {
                    s.OnAcquireCarryable += OnSocketAcquiredCarryable;
                }
            };
        }


        public void OnSocketAcquiredCarryable(ICarrier a, CarryableObject __, ICarrier ___)
        {
            this.EnableAttraction();
            foreach (CarryablesSocket s in _carryablesSocketProvider.LocalSockets)
            {
                s.OnAcquireCarryable -= OnSocketAcquiredCarryable;
            }
        }

        public void OnDestroy()
        {
            PhotonNetwork.RemoveCallbackTarget(this);
            SpaceShipManager.PlayerControlledShipVoidJumpStateChanged -= OnPlayerShipVoidJumpStateChangedProxy;
            if (SpaceShipManager.PlayerControlledShip != null)
                SpaceShipManager.PlayerControlledShip.VoidJumpStateChanged -= OnPlayerShipVoidJumpStateChanged;
        }

        public void UpdateIntervaled()
        {
            if (!csTags[0] && !csTags[1]) return;

            if (_platform == null) return;

            if (!_attractsSectorObjects && SpaceShipManager.VoidJumpState.IsSectorJumping()) return;

            GetPossibleItemsToAttrack();
        }

        public List<CarryableObject> GetPossibleItemsToAttrack()
        {
            AttractObjectList.Clear();
            List<CarryableObject> possibleItems = AlwaysSpawnedCarryables.Instance?.ActiveCarryables;

            if (possibleItems == null || (possibleItems != null && possibleItems.Count <= 0))
            {
                float maxRange = MaxRange.GetValue();
                possibleItems = ObjectActivationSystem.Instance.GetCarryablesWithinRadius(
                    _carryablesSocketProvider.transform.position,
                    maxRange * maxRange + BufferRange);
            }

            for (int i = 0; i < possibleItems.Count; i++)
            {
                if (csTags[0] != null &&
                    !possibleItems[i].ExecuteAllConditions(this, csTags[0], possibleItems[i].CsTags) &&
                    (csTags[1] == null ||
                     possibleItems[i].ExecuteAllConditions(this, csTags[1], possibleItems[i].CsTags))) continue;
                AttractObjectList.Add(possibleItems[i]);
            }


            return AttractObjectList;
        }

        public void Start()
        {
            AttractorLinks = new List<CarryableAttractorLink>();
            Log.Assert(this.TryGetComponent(out pathCurve),
                $"{nameof(CarryableAttractor)} requires {nameof(CubicBezierCurve)}");
            Log.Assert(_carryablesSocketProvider != null,
                $"{this.name} requires a {nameof(CarryablesSocketProvider)}. ");
            Log.Assert(_attractPoint != null,
                $"{this.name} requires a {nameof(Transform)} reference for where to pull carryables.");


            _searchHandle = RepeatEventScheduler.Register(UpdateIntervaled, ITEM_SEARCH_INTERVAL,
                isOnRepeatUntilStopped: true, repeatInterval: ITEM_SEARCH_INTERVAL, isUpdaterEvent: false);

            _raycastsHandle = RepeatEventScheduler.Register(ValidateRaycasts, ATTRACTED_OBJECTS_RAYCAST_INTERVAL,
                isOnRepeatUntilStopped: true, repeatInterval: ATTRACTED_OBJECTS_RAYCAST_INTERVAL,
                isUpdaterEvent: false);

            // An attractor that is part of a module is switched on and off by its module.
            if (SpaceShipManager.PlayerControlledShip == null || GetComponentInParent<CellModule>() != null) //not sure what order start and enable happen in
                return;
            EnableAttraction();
        }

        public void EnableAttraction()
        {
            _isAttractorActive = true;
            SpaceShipManager.OnPlayerControlledShipAlive += SubscribeAsMaster;
            SubscribeAsMaster();
        }

        public void SubscribeAsMaster()
        {
            if (!SpaceShipManager.PlayerControlledShip.ShipIsDormant
                || SpaceShipManager.PlayerControlledShip.DockingModuleStateMachine.DockingModuleState !=
                DockingModuleState.IdleUndocking)
            {
                if (subscribedToSocketsRemoval)
                    return;
                foreach (var socketLink in _carryablesSocketProvider.Sockets)
                {
                    socketLink.OnRemoveCarryable += SocketOnRemoveCarryable;
                }

                subscribedToSocketsRemoval = true;
                SpaceShipManager.OnPlayerControlledShipAlive -= SubscribeAsMaster;
            }
        }

        public void DisableAttraction()
        {
            _isAttractorActive = false;
            if (!subscribedToSocketsRemoval)
                return;
            foreach (var socketLink in _carryablesSocketProvider.Sockets)
            {
                socketLink.OnRemoveCarryable -= SocketOnRemoveCarryable;
            }

            subscribedToSocketsRemoval = false;
        }

        public void SocketOnRemoveCarryable(ICarrier newCarrier, CarryableObject carryable)
        {
            if (AttractObjectList.Contains(carryable))
            {
                AttractObjectList.Remove(carryable);
                foreach (var socketLink in _carryablesSocketProvider.Sockets)
                {
                    if (socketLink.Payload == carryable)
                        socketLink.TryReleaseCarryable();
                }
            }
        }

        public void OnEnable()
        {
            PhotonNetwork.AddCallbackTarget(this);
            if (_carryablesSocketProvider != null)
            {
                _carryablesSocketProvider.ItemEnteredSocket += ItemEnteredSocket;
                _carryablesSocketProvider.ItemEnteredSocketDetailed += ItemEnteredSocketDetailed;
            }
            SpaceShipManager.PlayerControlledShipVoidJumpStateChanged += this.OnPlayerShipVoidJumpStateChangedProxy;
            if (SpaceShipManager.PlayerControlledShip != null)
                SpaceShipManager.PlayerControlledShip.VoidJumpStateChanged +=
                    this.OnPlayerShipVoidJumpStateChanged;
        }

        public void OnDisable()
        {
            PhotonNetwork.RemoveCallbackTarget(this);
            if (_carryablesSocketProvider != null)
            {
                _carryablesSocketProvider.ItemEnteredSocket -= ItemEnteredSocket;
                _carryablesSocketProvider.ItemEnteredSocketDetailed -= ItemEnteredSocketDetailed;
            }
            SpaceShipManager.PlayerControlledShipVoidJumpStateChanged -= this.OnPlayerShipVoidJumpStateChangedProxy;
            if (SpaceShipManager.PlayerControlledShip != null)
                SpaceShipManager.PlayerControlledShip.VoidJumpStateChanged -= this.OnPlayerShipVoidJumpStateChanged;
            DisableAttraction();
        }


        public void ItemEnteredSocket()
        {
            OnItemCaptured?.Invoke();
        }

        public void ItemEnteredSocketDetailed(ICarrier newCarrier, CarryableObject carryable, ICarrier oldCarrier)
        {
            ItemCapturedDetailed?.Invoke(newCarrier, carryable, oldCarrier);
        }


        public void FixedUpdate()
        {
            if (SpaceShipManager.IsMasterClient)
            {
                if (!_isAttractorActive)
                    return;
                PullObjects();
            }

            else
                return;

            ValidateItemLinks();
        }


        public void ValidateRaycasts()
        {
            if (SpaceShipManager.IsMasterClient)
            {
                AddRemoveAttractList();
                LinkItemsAndSocketsForPulling();
            }
        }

        public void AddRemoveAttractList()
        {
            Vector3 raycastStartPos = _carryablesSocketProvider.transform.position;
            // Go backwards because we remove from the list while iterating over it
            int count = AttractObjectList.Count;
            for (int i = count - 1; i >= 0; i--)
            {
                CarryableObject item = AttractObjectList[i];
                Vector3 raycastEndPos = item.transform.position;

                if (VERBOSE)
                    Debug.DrawRay(raycastStartPos, raycastEndPos - raycastStartPos, Color.cyan,
                        ATTRACTED_OBJECTS_RAYCAST_INTERVAL);

                if (!item.IsLocked && PointInCone(raycastEndPos) && !IsOccluded(raycastStartPos, raycastEndPos, item))
                {
                    LogInfo(
                        "AddRemoveAttractList: AddLink newitem: " + item.carryableName + " on platform: " +
                        _platform.PlatformNetworkId);
                    LinkItemsAndSocketsForPulling();
                }
                else if (item is CarryableAiHomunculus)
                {
                    // Do nothing with custom carryables such as the NPCHomunculus
                }
                else if (AttractorLinks.Any(l => l.carryable == item) == false)
                {
                    LogInfo(
                        "AddRemoveAttractList: RemoveLink PointInCone: " + item.carryableName + " on platform: " +
                        _platform.PlatformNetworkId);
                    AttractObjectList.RemoveAt(i);
                }
            }
        }

        public void OnDrawGizmos()
        {
            if (_attractPoint == null || _carryablesSocketProvider == null)
                return;

            Gizmos.color = Color.blue;
            Gizmos.DrawSphere(_carryablesSocketProvider.transform.position, 0.07f);

            float coneAngleRadians = Mathf.Deg2Rad * _coneAngle;
            float maxRadius = MaxRange.GetValue() / Mathf.Cos(coneAngleRadians);
            Gizmos.DrawLine(_carryablesSocketProvider.transform.position,
                _attractPoint.position + _attractPoint.forward * (maxRadius - BufferRange));

            Gizmos.color = Color.blue;
            Vector3 lookDir = _attractPoint.forward * -1;
            Gizmos.DrawWireSphere(_attractPoint.position, 0.15f);

            Gizmos.color = Color.green;
            Gizmos.DrawRay(_attractPoint.position, lookDir * _catchRadius);
            Gizmos.DrawWireSphere(_attractPoint.position, _catchRadius);
            Gizmos.color = Color.cyan;
#if UNITY_EDITOR
            UnityEditor.Handles.DrawWireDisc(_carryablesSocketProvider.transform.position, _carryablesSocketProvider.transform.up,
                maxRadius, 5f);
            UnityEditor.Handles.DrawWireDisc(_carryablesSocketProvider.transform.position, _carryablesSocketProvider.transform.up,
                maxRadius - BufferRange, 5f);
#endif

            Gizmos.color = Color.yellow;
            //compute the cone's forward axis 
            Vector3 coneAxis = _attractPoint.position - _carryablesSocketProvider.transform.position;

            Vector3 offset = -coneAxis - _carryablesSocketProvider.transform.up * _catchRadius; //right

            //find the point of intersection between the circle around the attractor, and the line of the cone
            IntersectionExtensions.LineCircleIntersections(
                _attractPoint.position + offset,
                _attractPoint.position + offset * 1000,
                _attractPoint.position,
                _catchRadius,
                out Vector3 P1, out Vector3 P2);


#if UNITY_EDITOR
            UnityEditor.Handles.DrawWireDisc(_attractPoint.position, -coneAxis, _catchRadius);
#endif

            Gizmos.DrawSphere(P1, 0.050f);
            Gizmos.DrawSphere(P2, 0.050f);
        }

        public void LinkItemsAndSocketsForPulling()
        {
            var count = AttractObjectList.Count;
            for (int i = count - 1; i >= 0; i--)
            {
                var item = AttractObjectList[i];
                bool alreadyPicked = false;
                for (int j = 0; j < AttractorLinks.Count; j++)
                {
                    var link = AttractorLinks[j];
                    if (link.socket.LinkState == CarryablesSocket.SocketLinkState.Free &&
                        !link.drw && !link.IsWaitingForInsert)
                    {
                        if (link.carryable == item)
                        {
                            link.SetCarryableCollidersEnabled(false);
                            link.socket.LinkState = CarryablesSocket.SocketLinkState.Linked;
                        }
                        else
                        {
                            link.FreeSocket();
                        }
                    }

                    if (link.carryable == item)
                    {
                        link.drw = false;
                        alreadyPicked = true;
                    }
                }

                if (alreadyPicked) continue;

                int freeSocketIndex = FindFreeSocketIndex();
                if (freeSocketIndex == -1)
                {
                    OnSocketsFull?.Invoke();
                    return;
                }

                var sock = _carryablesSocketProvider.Sockets[freeSocketIndex];
                var carryables = sock.CarryableHandler;
                if (sock != null && (carryables == null || carryables.AreAllSlotsEmpty()))
                {
                    CarryableAttractorLink link =
                        new CarryableAttractorLink(sock, item, carryables);

                    link.SetCarryableCollidersEnabled(false);
                    link.socket.LinkState = CarryablesSocket.SocketLinkState.Linked;

                    photonView.RPC(nameof(NotifyLinkSocketAndItem), RpcTarget.OthersBuffered, freeSocketIndex,
                        item.GetComponent<PhotonView>().ViewID, ADD_LINK);
                    AttractorLinks.Add(link);
                }
                else
                {
                    return;
                }
            }
        }

        public void RemoveLink(int index)
        {
            CarryableAttractorLink link = AttractorLinks[index];
            AttractorLinks.RemoveAt(index);
            link.SetCarryableCollidersEnabled(true);
            link.socket.LinkState = CarryablesSocket.SocketLinkState.Free;

            photonView.RPC(nameof(NotifyLinkSocketAndItem), RpcTarget.OthersBuffered, null,
                link.carryable.GetComponent<PhotonView>().ViewID,
                REMOVE_LINK);

            LogInfo(
                "RemoveLink: index:" +
                index + " link.carryable.displayName: " + link.carryable.carryableName + " on platform: " +
                _platform.PlatformNetworkId);
        }

        public void ValidateItemLinks()
        {
            //remove
            for (int i = 0; i < AttractorLinks.Count; i++)
            {
                CarryableAttractorLink link = AttractorLinks[i];
                if (link.carryable.IsCloseEnoughToTarget(_carryablesSocketProvider.transform.position,
                        MaxRange + BufferRange))
                    continue;

                RemoveLink(i);
            }
        }

        public void PullObjects()
        {
            for (int i = 0; i < AttractorLinks.Count; i++)
            {
                var attractionLink = AttractorLinks[i];

                if (attractionLink.socket.LinkState == CarryablesSocket.SocketLinkState.Inserted)
                    continue;
                if (attractionLink.IsWaitingForInsert)
                    continue;

                FinalAttractionOfObject(attractionLink);
            }
        }


        public void FinalAttractionOfObject(CarryableAttractorLink link)
        {
            bool shouldFinalAttach = link.carryable.MoveToSocketPosition(link.socket.transform.position,
                link.socket.transform.rotation, _pullVelocity, OnInsertIntoSocketCompleted);

            if (shouldFinalAttach)
            {
                link.TryInsertIntoSocket(OnInsertIntoSocketCompleted);
            }
        }

        public void OnInsertIntoSocketCompleted(CarryableAttractorLink link)
        {
            link.socket.LinkState = CarryablesSocket.SocketLinkState.Inserted;
        }

        public bool PointInCone(Vector3 worldspacePoint)
        {
            Vector3 dir = (worldspacePoint - _attractPoint.position).normalized;
            float dot = Vector3.Dot(dir, _attractPoint.forward);
            return (1 - dot) <= Mathf.Abs(Mathf.Cos(_coneAngle * Mathf.Deg2Rad));
        }

        public bool IsOccluded(Vector3 raycastStartPos, Vector3 raycastEndPos, CarryableObject targetObject)
        {
            var ray = new Ray(raycastStartPos, (raycastEndPos - raycastStartPos).normalized);
            int raycastHits = Physics.RaycastNonAlloc(ray, SpaceShipManager.RaycastHits,
                MaxRange + ray.origin.magnitude,
                TARGET_MASK, QueryTriggerInteraction.Ignore);
            for (int i = 0; i < raycastHits; i++)
            {
                if (SpaceShipManager.RaycastHits[i].collider == targetObject.shipDetectionCollider ||
                    SpaceShipManager.RaycastHits[i].collider == targetObject.planetDetectionCollider)
                {
                    if (VERBOSE)
                        Debug.DrawLine(raycastStartPos, raycastEndPos, Color.blue,
                            ATTRACTED_OBJECTS_RAYCAST_INTERVAL);
                    return false;
                }
            }

            if (VERBOSE)
                Debug.DrawLine(raycastStartPos, raycastEndPos, Color.magenta, ATTRACTED_OBJECTS_RAYCAST_INTERVAL);
            return true;
        }

        public int FindFreeSocketIndex()
        {
            for (int i = 0; i < _carryablesSocketProvider.Sockets.Count; i++)
            {
                if (_carryablesSocketProvider.Sockets[i].LinkState == CarryablesSocket.SocketLinkState.Free)
                {
                    return i;
                }
            }

            return -1;
        }

        [PunRPC]
        public void NotifyLinkSocketAndItem(int socketIndex, int itemViewId, bool inserted)
        {
            if (inserted) //Add link
            {
                CarryableObject carryable = PhotonView.Find(itemViewId)?.GetComponent<CarryableObject>();
                if (carryable == null)
                {
                    Debug.LogWarning(
                        $"Could not add link for carryable attractor, networkview of item was removed before RPC arrived. ViewID: {itemViewId}");
                    return;
                }

                CarryablesSocket socket = _carryablesSocketProvider.Sockets[socketIndex];
                CarryableAttractorLink link =
                    new CarryableAttractorLink(socket, carryable, socket.CarryableHandler);

                link.SetCarryableCollidersEnabled(false);
                link.socket.LinkState = CarryablesSocket.SocketLinkState.Linked;
                AttractorLinks.Add(link);
            }
            else //Remove link
            {
                CarryableAttractorLink link = AttractorLinks.Find(l =>
                    l.carryable.GetComponent<PhotonView>().ViewID == itemViewId);
                AttractorLinks.Remove(link);
                link.SetCarryableCollidersEnabled(true);
                link.socket.LinkState = CarryablesSocket.SocketLinkState.Free;
            }
        }

        public bool AreAllSocketsOccupied()
        {
            for (int i = 0; i < _carryablesSocketProvider.Sockets.Count; i++)
            {
                if (_carryablesSocketProvider.Sockets[i].LinkState == CarryablesSocket.SocketLinkState.Free)
                {
                    return false;
                }
            }

            return true;
        }

        public bool AnySocketAccepts(CarryableObject carryable)
        {
            bool foundFreeSocket = false;
            for (int i = 0; i < _carryablesSocketProvider.Sockets.Count; i++)
            {
                if (_carryablesSocketProvider.Sockets[i].acceptingCarryableTags.ValidateConditionsCheckNull(
                        _carryablesSocketProvider.Sockets[i].CarryableTags, carryable.CsTags))
                {
                    if (_carryablesSocketProvider.Sockets[i].CarryableHandler == null ||
                        _carryablesSocketProvider.Sockets[i].CarryableHandler.AreAllSlotsEmpty())
                        foundFreeSocket = true;
                }
            }

            return foundFreeSocket;
        }

        public void OnPlayerShipVoidJumpStateChangedProxy(PlayerControlledShip playerShip,
            VoidJumpState voidJumpState,
            VoidJumpState previousState)
        {
            if (SpaceShipManager.IsMasterClient)
            {
                if (VoidJumpExtensions.IsSectorJumping(previousState))
                {
                    if (SpaceShipManager.PlayerControlledShip)
                        SpaceShipManager.PlayerControlledShip.VoidJumpStateChanged -=
                            OnPlayerShipVoidJumpStateChanged;
                    SpaceShipManager.PlayerControlledShip.VoidJumpStateChanged += OnPlayerShipVoidJumpStateChanged;
                }
            }
        }

        public void OnPlayerShipVoidJumpStateChanged(VoidJumpState voidJumpState)
        {
            if (voidJumpState.IsSectorJumping())
            {
                for (int i = 0; i < AttractObjectList.Count; i++)
                {
                    if (_carryablesSocketProvider.Sockets[i].LinkState == CarryablesSocket.SocketLinkState.Free)
                    {
                        RemoveLink(i);
                    }
                }

                _isVoidJumping = true;
            }
            else if (_isVoidJumping)
            {
                _isVoidJumping = false;
                LinkItemsAndSocketsForPulling();
            }
        }

        public void LogInfo(string info)
        {
        }

        #region IInRoomCallbacks

        public void OnPlayerEnteredRoom(Photon.Realtime.Player newPlayer)
        {
        }

        public void OnPlayerLeftRoom(Photon.Realtime.Player otherPlayer)
        {
        }

        public void OnRoomPropertiesUpdate(ExitGames.Client.Photon.Hashtable propertiesThatChanged)
        {
        }

        public void OnPlayerPropertiesUpdate(Photon.Realtime.Player targetPlayer,
            ExitGames.Client.Photon.Hashtable changedProps)
        {
        }


        public void OnMasterClientSwitched(Photon.Realtime.Player newMasterClient)
        {
            if (SpaceShipManager.IsMasterClient) SubscribeAsMaster();
            else if (subscribedToSocketsRemoval) DisableAttraction();
        }

        #endregion
    }

    /// <summary>
    /// Pairs an inventory socket with an object that is being attracted
    /// </summary>
    public partial class CarryableAttractorLink
    {
        public readonly CarryablesSocket socket;

        public readonly CarryableObject carryable;

        /// <summary>
        /// Used to determine whether to respawn a duplicate item if a link encounters an error
        /// </summary>
        public readonly CarrierCarryableHandler carryableHandler;

        public bool IsWaitingForInsert { get; set; }

        public bool drw;

        public void FreeSocket()
        {
            socket.LinkState = CarryablesSocket.SocketLinkState.Free;
            ReleaseCarryable();
        }

        public void ReleaseCarryable()
        {
            SetCarryableCollidersEnabled(true);
        }

        public void TryInsertIntoSocket(Action<CarryableAttractorLink> OnInsertCompleted)
        {
            if (IsWaitingForInsert)
                return;

            IsWaitingForInsert = true;
            carryable.OnTryToDestroyCarryable += ReleaseCarryable;
            socket.OnPreAcquiredCarryable += delegate
            {
                OnInsertCompleted?.Invoke(this);
                IsWaitingForInsert = false;
                carryable.OnTryToDestroyCarryable -= ReleaseCarryable;
            };
            socket.OnPostRemoveCarryable += delegate(ICarrier newCarrier)
            {
                socket.LinkState = CarryablesSocket.SocketLinkState.Free;
                ReleaseCarryable();
                IsWaitingForInsert = false;
            };

            carryable.Lock(socket.transform);
            socket.HandleCarryableHandoff();
        }

        public void SetCarryableCollidersEnabled(bool enabled)
        {
            carryable.SetClientColliders(enabled, true);
        }
    }
}
