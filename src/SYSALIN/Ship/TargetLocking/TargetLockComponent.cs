/*
 * Holds seven target-lock slots for a player ship and keeps them in step over Photon. A set
 * request is sent by RPC to the master client. There, SetTargetLock applies the target, updates
 * the target-to-slot map and moves the slot in LockOrder. OnPhotonSerializeView streams each
 * slot's target id so readers apply or clear the same slots. LockOrder is the shared recency list,
 * and its last entry is the next slot to use. Slot and focus changes raise TargetLockChanged.
 * Handlers for destruction, jumps, scan changes, payload changes and aggression release locks on
 * affected objects.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Client;
using SYSALIN.Client.Audio;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Network;
using SYSALIN.Objects;
using SYSALIN.Ship.Object;
using SYSALIN.Ship.Scanning;
using SYSALIN.Space;
using ExitGames.Client.Photon;
using Gameplay.Carryables;
using Gameplay.NPC.AI;
using Gameplay.Ship.VoidJump;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using SpaceCraft = SYSALIN.Space.SpaceCraft;

namespace SYSALIN.Ship.TargetLocking
{
    public partial class TargetLockComponent : MonoBehaviourPun, IPunObservable, IInRoomCallbacks
    {
        /// <summary>
        /// Fixes the slot array size, the identifier table length and the index range
        /// IsLockIndexInRange accepts (0 to 6).
        /// </summary>
        public const int TARGET_LOCK_COUNT = 7;
        /// <summary>
        /// Filled in Awake, which is the only place here that assigns slots; clearing resets a slot
        /// in place.
        /// </summary>
        [NonSerialized] public readonly TargetLock[] TargetLocks = new TargetLock[TARGET_LOCK_COUNT];

        public event Action<TargetLock> TargetLockChanged;

        public readonly AutoUnsubscribeCollection _listeners = new AutoUnsubscribeCollection();
        /// <summary>
        /// Reverse lookup from target to slot, kept in step by SetTargetLock and ClearTargetLock,
        /// so IsTargetLocked needs no scan.
        /// </summary>
        public readonly Dictionary<IOrbitObject, TargetLock> _targetLockMap = new Dictionary<IOrbitObject, TargetLock>();

        /// <summary>
        /// Display labels indexed by slot, one per slot.
        /// </summary>
        public static readonly string[] TargetLockIdentifier =
        {
            "I",
            "II",
            "III",
            "IV",
            "V",
            "VI",
            "VII",
        };

        public int FocusTargetIndex
        {
            get => _currentFocusedIndex;
            set => _currentFocusedIndex = value;
        }

        public int NextMarkTargetIndex
        {
            get => _nextTarget;
            set => _nextTarget = value;
        }

        public int _currentFocusedIndex;
        public int _nextTarget;
        /// <summary>
        /// Front is the slot used most recently, back is the next to use.
        /// </summary>
        public List<int> LockOrder = new List<int>();

        [FMODUnity.EventRef(MigrateTo = nameof(LockOnFMODEventReference))]
        public string LockOnFMODEvent;
        public FMODUnity.EventReference LockOnFMODEventReference;

        public ScanComponent scanComponent;

        /// <summary>
        /// Creates the slots; LockOrder is filled so that slot 0 is used first.
        /// </summary>
        public void Awake()
        {
            for (int i = 0; i < TARGET_LOCK_COUNT; i++)
            {
                TargetLocks[i] = new TargetLock(this, i);
                // Inserting each index at the front leaves [6,5,4,3,2,1,0], whose last entry
                // GetNextLockIndex reads.
                LockOrder.Insert(0, i);
            }
        }

        public void OnEnable()
        {
            // With cheats on, scanComponent keeps any value assigned before.
            if (!GameDebugConfiguration.Instance.UseCheats)
                scanComponent = PlayerControlledShip.LocalPlayerShip.ScanComponent;

            SubscribeToMasterLogic();
        }

        public void SubscribeToMasterLogic()
        {
            // Without an owning ship in the hierarchy, no anchor handler is attached.
            var ownShip = gameObject.GetComponentInParent<PlayerControlledShip>();
            if (!ownShip)
                return;

            ownShip.JumpAnchorDropped += OnJumpAnchorDropped;
        }

        public void OnDisable()
        {
            // Looks up the ship again to detach the handler attached in OnEnable.
            var ownShip = gameObject.GetComponentInParent<PlayerControlledShip>();
            if (ownShip)
                ownShip.JumpAnchorDropped -= OnJumpAnchorDropped;


            _listeners.UnsubscribeAll();
            NetworkEventBus.Unsubscribe(_listeners);
            ViewEventBus.Instance?.Unsubscribe(_listeners);

            // Stops coroutines MonoBehaviourPT runs for this component.
            MonoBehaviourPT.Instance.StopCoroutines(this);
        }

        /// <summary>
        /// The writer sends one int per slot in slot order, and readers must consume the same count
        /// in the same order. Example: slot 2 locked on id 42 and the rest empty gives
        /// -1,-1,42,-1,-1,-1,-1.
        /// </summary>
        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            if (stream.IsWriting)
            {
                for (int i = 0; i < TargetLocks.Length; i++)
                {
                    var targetLock = TargetLocks[i];
                    var orbitObjectId = targetLock.TargetObject != null ? targetLock.TargetObject.NetworkId : -1;
                    stream.SendNext(orbitObjectId);
                }
            }
            else
            {
                for (int i = 0; i < TargetLocks.Length; i++)
                {
                    var everyTargetLockUpdate = (int)stream.ReceiveNext();
                    var targetLock = TargetLocks[i];

                    if (everyTargetLockUpdate == -1)
                    {
                        ClearTargetLock(targetLock);
                    }
                    else
                    {
                        // Reapplying a resolved target clears and re-adds its map entry, moves the
                        // slot to the front of LockOrder and raises TargetLockChanged, even if
                        // nothing changed.
                        var orbitObject = OrbitObject.GetOrbitObject(everyTargetLockUpdate);
                        SetTargetLock(targetLock, orbitObject);
                    }
                }
            }
        }


        public void ToggleTargetLock(OrbitObject orbitObject)
        {
             // The slot is picked before any validation, and a focused slot gets a refresh event
             // even if no lock follows.
             int lockIndex = GetNextLockIndex();
            if (_currentFocusedIndex == lockIndex)
                RefreshCurrentFocus();

            if (!orbitObject)
                return;

             if (!CanBeTargetLocked(orbitObject))
                return;

            Debug.LogError("this is warp point i was looking at: "+orbitObject);

            // Toggling releases an object that is already locked from whichever slot holds it.
            if (IsTargetLocked(orbitObject))
            {
                var targetLock = GetTargetLockOnObject(orbitObject);
                TryClearTargetLock(targetLock.Index);
                return;
            }
            TrySetTargetLock(orbitObject, lockIndex);
        }

        public void TrySetTargetLock(IOrbitObject orbitObject)
        {
            var lockIdx = GetNextLockIndex();
            TrySetTargetLock(orbitObject, lockIdx);
        }

        public void TrySetTargetLock(IOrbitObject orbitObject, int lockIdx)
        {
            if (!CanBeTargetLocked(orbitObject as OrbitObject))
                return;

            // The lock is applied on the master client, not locally.
            photonView.RPC(nameof(TrySetTargetLock), RpcTarget.MasterClient, lockIdx, ((OrbitObject)orbitObject).NetworkId);
        }

        [PunRPC]
        public void TrySetTargetLock(int lockIdx, int orbitObjectId)
        {
            // Indexes arrive over the network, so they are range-checked before use.
            if (!IsLockIndexInRange(lockIdx))
                return;

            var orbitObject = OrbitObject.GetOrbitObject(orbitObjectId);
            SetTargetLock(TargetLocks[lockIdx], orbitObject);
        }

        public void TryClearTargetLock(IOrbitObject orbitObject)
        {
            var lockOnObject = GetTargetLockOnObject(orbitObject);
            if (lockOnObject == null)
            {
                return;
            }

            TryClearTargetLock(lockOnObject.Index);
        }

        [PunRPC]
        public void TryClearTargetLock(int lockIdx)
        {
            if (!IsLockIndexInRange(lockIdx))
                return;

            ClearTargetLock(TargetLocks[lockIdx]);
        }

        [PunRPC]
        public void TryChangeFocusedTargetLock(int lockIdx)
        {
            if (!IsLockIndexInRange(lockIdx))
                return;

            SetFocusTargetIndex(lockIdx);
        }

        private bool IsLockIndexInRange(int lockIdx)
        {
            // Also guards against a null slot array.
            return TargetLocks != null && lockIdx >= 0 && lockIdx < TargetLocks.Length;
        }

        /// <summary>
        /// The old target's cache entry is removed before the new target is applied, so the map
        /// never points two objects at one slot. A used slot goes to the front of LockOrder, so
        /// the next lock takes the slot used least recently.
        /// </summary>
        public void SetTargetLock(TargetLock targetLock, OrbitObject orbitObject)
        {
            if (targetLock.TargetObject != null)
                ClearTargetCache(targetLock.TargetObject);
            targetLock.Apply(orbitObject);
            if (orbitObject != null)
            {
                SetTargetCache(orbitObject, targetLock);
                // Example: [6,5,4,3,2,1,0], locking slot 0 gives [0,6,5,4,3,2,1], so slot 1 is
                // next.
                LockOrder.Remove(targetLock.Index);
                LockOrder.Insert(0, targetLock.Index);
            }
            InvokeTargetLockChanged(targetLock);
        }

        public void ClearTargetLock(TargetLock targetLock)
        {
            // Clearing an empty slot still runs Clear and Destroy but raises no event and leaves
            // LockOrder alone.
            var hadTarget = targetLock.TargetObject != null;
            if (hadTarget)
                ClearTargetCache(targetLock.TargetObject);
            targetLock.Clear();
            Destroy(targetLock.TargetLockClone);
            if (!hadTarget)
                return;
            // A freed slot goes to the back, so it is reused first. Example: [0,6,5,4,3,2,1],
            // clearing 0 gives [6,5,4,3,2,1,0].
            LockOrder.Remove(targetLock.Index);
            LockOrder.Add(targetLock.Index);
            InvokeTargetLockChanged(targetLock);
        }

        public bool IsTargetLocked(IOrbitObject orbitObject)
        {
            return _targetLockMap.TryGetValue(orbitObject, out var obj);
        }

        public TargetLock GetTargetLockOnObject(IOrbitObject orbitObject)
        {
            _targetLockMap.TryGetValue(orbitObject, out var value);
            return value;
        }

        /// <summary>
        /// No range check; idx must be 0 to 6 or indexing throws.
        /// </summary>
        public bool HasTargetLockForIndex(int idx)
        {
            return TargetLocks[idx].State == TargetLockState.Locked;
        }

        public TargetLock GetTargetLockForIndex(int idx)
        {
            return TargetLocks[idx];
        }

        public bool HasAnyTargetLocks()
        {
            foreach (var targetLock in TargetLocks)
            {
                if (targetLock.State == TargetLockState.Locked)
                    return true;
            }

            return false;
        }

        public bool HasAnyValidMissileTarget()
        {
            foreach (var lk in TargetLocks)
            {
                if (IsTargetLockValidMissileTarget(lk))
                    return true;
            }

            return false;
        }

        public static bool IsTargetLockValidMissileTarget(TargetLock targetLock)
        {
            return targetLock.State == TargetLockState.Locked && targetLock.TargetObject != null;
        }

        /// <summary>
        /// Returns the locked target nearest worldDirection within fovDegrees. Example: fov 30 with
        /// targets at 10° and 25° gives the 10° one. A target at exactly the fov angle still
        /// counts.
        /// </summary>
        public bool TryGetTargetsInView(Vector3 worldPosition, Vector3 worldDirection, float fovDegrees, out IOrbitObject target)
        {
            target = null;
            var minAngle = 0f;
            foreach (var targetLock in TargetLocks)
            {
                if (targetLock.State != TargetLockState.Locked)
                    continue;

                var directionToTarget = (targetLock.TargetObject.Position - worldPosition).normalized;
                var angle = Vector3.Angle(worldDirection, directionToTarget);
                if (angle > fovDegrees)
                    continue;

                // The null test lets the first in-view target win despite minAngle starting at 0.
                if (target == null || angle < minAngle)
                {
                    target = targetLock.TargetObject;
                    minAngle = angle;
                }
            }

            return target != null;
        }

        /// <summary>
        /// Searches in slot order, not recency or focus order.
        /// </summary>
        public IOrbitObject GetFirstValidMissileTarget()
        {
            foreach (var lk in TargetLocks)
            {
                if (IsTargetLockValidMissileTarget(lk))
                    return lk.TargetObject;
            }

            return null;
        }

        public void IncrementFocusIndex()
        {
            var maxIndex = TargetLocks.Length - 1;
            // Wraps from 6 to 0; it raises no TargetLockChanged, unlike SetFocusTargetIndex.
            _currentFocusedIndex = (_currentFocusedIndex < maxIndex) ? (_currentFocusedIndex + 1) : 0;
        }

        public void InvokeTargetLockChanged(int lockIdx)
        {
            var targetLock = GetTargetLockForIndex(lockIdx);
            InvokeTargetLockChanged(targetLock);
        }

        public void InvokeTargetLockChanged(TargetLock targetLock)
        {
            TargetLockChanged?.Invoke(targetLock);
        }

        public void RefreshCurrentFocus()
        {
            SetFocusTargetIndex(_currentFocusedIndex);
        }

        public void SetFocusTargetIndex(int newIdx)
        {
            FocusTargetIndex = newIdx;
            // Running coroutines for this component are stopped before the focused slot is
            // announced.
            MonoBehaviourPT.Instance.StopCoroutines(this);

            var focusedIndex = _currentFocusedIndex;
            var focusedLock = TargetLocks[focusedIndex];

            InvokeTargetLockChanged(focusedLock);
        }

        public void SetNextMarkTargetIndex(int newIdx)
        {
            NextMarkTargetIndex = newIdx;
        }

        public void OnSpaceObjectDestroyed(OrbitObject orbitObject, GameSessionSector sector)
        {
            TryClearTargetForObject(orbitObject);
        }

        public void OnNpcVoidJumpChanged(VoidJumpInstanceData voidJumpInstanceData)
        {
            // Only entering impulse releases the lock; other jump states keep it.
            if (voidJumpInstanceData.JumpState != SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping.StateType.InImpulse)
            {
                return;
            }

            TryClearTargetForObject(voidJumpInstanceData.FocusedOrbitObject);
        }

        public void OnOrbitObjectScanChanged(OrbitObject orbitObject)
        {
            // A lock survives scan changes while identity is known; losing identity releases it.
            if (orbitObject.ScanFlags.HasIdentity())
                return;

            TryClearTargetForObject(orbitObject);
        }

        public void OnCarrierPayloadChanged(ICarrier a, CarryableObject environmentalObject)
        {
            // Carriers that are not OrbitObjects cast to null and are ignored.
            TryClearTargetForObject(a as OrbitObject);
        }

        public void TryClearTargetForObject(OrbitObject orbitObject)
        {
            if (orbitObject == null || !IsTargetLocked(orbitObject))
                return;

            TryClearTargetLock(orbitObject);
        }

        public void OnPlayerShipVoidJumpStateChanged(PlayerControlledShip playerControlledShip, VoidJumpState voidJumpState, VoidJumpState previousState)
        {
            if (voidJumpState?.StateKind == Gameplay.Ship.VoidJump.VoidJumpStateKind.Void)
                TryClearTargetForObject(playerControlledShip.CurrentTarget);
        }

        public void OnWarp(IOrbitObject orbitObject, GameSessionSector sector)
        {
            // Only the local player's own ship warping clears everything and resets focus and
            // next-mark to slot 0.
            if (orbitObject is not PlayerControlledShip {IsLocalPlayer: true} playerShip)
                return;

            TryClearAll();
        }

        public void OnSpaceCraftAggressionChanged(SpaceCraft spaceCraft, OrbitObject target)
        {
            TryClearTargetForObject(spaceCraft);
        }

        public void SetTargetCache(IOrbitObject target, TargetLock targetLock)
        {
            _targetLockMap[target] = targetLock;
        }

        public void ClearTargetCache(IOrbitObject target)
        {
            _targetLockMap.Remove(target);
        }

        public int GetNextLockIndex()
        {
            // Set and clear only move entries, so LockOrder keeps all seven indices and the back
            // is always a valid slot.
            return LockOrder[^1];
        }

        public void TryClearAll()
        {
            ClearLocks();
            // Locks are cleared first, so the focus refresh announces an empty slot 0.
            SetFocusTargetIndex(0);
            SetNextMarkTargetIndex(0);
        }

        public bool CanBeTargetLocked(OrbitObject orbitObject)
        {
            var ownShip = GetComponentInParent<PlayerControlledShip>();
            // Locking needs an owning ship that is jump-ready and a target valid for that ship.
            if (ownShip == null || !ownShip.IsVoidJumpReady())
                return false;

            if (!orbitObject.IsValidTarget(ownShip))
                return false;

            return true;
        }

        public int GetLockAmount()
        {
            var currentLockAmount = 0;
            for (var i = 0; i < TargetLocks.Length; i++)
            {
                // Counts slots that are not empty, unlike HasAnyTargetLocks, which tests for the
                // Locked state.
                if (TargetLocks[i].IsEmpty())
                    continue;
                currentLockAmount++;
            }

            return currentLockAmount;
        }

        /// <summary>
        /// Dropping the jump anchor takes the ship out of the sector, so every lock is lost.
        /// </summary>
        public void OnJumpAnchorDropped()
        {
            ClearLocks();
        }

        public void ClearLocks()
        {
            // Goes through the range-checked path for each slot; empty slots raise no event.
            for (var i = 0; i < TargetLocks.Length; i++)
                TryClearTargetLock(i);
        }

        /// <summary>
        /// Required by IInRoomCallbacks.
        /// </summary>
        public void OnPlayerEnteredRoom(Player newPlayer)
        {
        }

        public void OnPlayerLeftRoom(Player otherPlayer)
        {
        }

        public void OnRoomPropertiesUpdate(Hashtable propertiesThatChanged)
        {
        }

        public void OnPlayerPropertiesUpdate(Player targetPlayer, Hashtable changedProps)
        {
            // Reacts only to changes of the TargetLockedObject property.
            if (!PhotonUtilityFunctions.IsPlayerPropertiesMatching(targetPlayer, changedProps, PlayerProperties.TargetLockedObject))
                return;

            var targetLockObjectRefState = (TargetLockObjectRefState)changedProps[PlayerProperties.TargetLockedObject];

            if (!IsLockIndexInRange(targetLockObjectRefState.LockIndex))
                return;

            var orbitObject = OrbitObject.GetOrbitObject(targetLockObjectRefState.NetId);
            if (orbitObject == null)
                return;

            // The slot takes the object only when its id equals the requested id; any other object
            // clears the slot.
            if (orbitObject.NetworkId == targetLockObjectRefState.NetId)
            {
                SetTargetLock(TargetLocks[targetLockObjectRefState.LockIndex], orbitObject);

                return;
            }

            Debug.LogWarning($"ClearTargetLock");
            ClearTargetLock(TargetLocks[targetLockObjectRefState.LockIndex]);
        }

        public void OnMasterClientSwitched(Player newMasterClient)
        {
        }
    }
}
