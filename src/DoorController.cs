/*
 * Keeps an ordered list of ship doors, plus a separate airlock list, and drives their open and
 * lock state through the PhotonView found on a parent in Awake. The view's owner toggles doors
 * directly, while other peers send an RPC to the owner naming the door by its list index. Each
 * serialization sends one byte per door: codes 3, 1 and 2 for base, open and closed state, with
 * bit 16 for the requested lock. Receivers correct only doors that are not mid-transition and
 * whose state differs. Because doors are matched by index, every peer must register the same doors
 * in the same order.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Graphics;
using SYSALIN.Ship.Hull;
using DG.Tweening;
using FMODUnity;
using Photon.Pun;
using UnityEngine;
using AsyncOperation = UnityEngine.AsyncOperation;

/// <summary>
/// Monobehavior to handle doors control.
/// Is a child of prefab that has it's children marked door controllers.
/// </summary>
public partial class DoorController : MonoBehaviour, Photon.Pun.IPunObservable
{
    /// <summary>
    /// Cached in Awake, so RequestOpen relies on Awake having run; AmOwner decides whether a
    /// request is applied here or forwarded.
    /// </summary>
    public PhotonView _photonView;

    /// <summary>
    /// A door's position in this list is its identity in both the RPC index and the serialized byte
    /// array.
    /// </summary>
    public readonly List<AbstractDoor> _shipDoors = new();
    // additionally keep track of the airlock doors
    public readonly List<AirlockDoor> AirlockDoors = new();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        _photonView = GetComponentInParent<PhotonView>();
    }

    /// <summary>
    /// There is no duplicate check, so a door registered twice takes two indices and two bytes in
    /// the stream.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RegisterDoor(AbstractDoor door)
    {
        _shipDoors.Add(door);
    }

    /// <summary>
    /// Airlock doors are reached only by SetLockStateForAirlockDoors; serialization and the RPCs
    /// use _shipDoors alone.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RegisterAirlockDoor(AirlockDoor airlockDoor)
    {
        AirlockDoors.Add(airlockDoor);
    }

    /// <summary>
    /// The owner ignores requests for locked doors. Other peers defer the lock check to the owner's
    /// RPC handler.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RequestOpen(AbstractDoor door, bool isOpen)
    {
        if (_photonView.AmOwner)
        {
            if (door.DoorLocker.IsLocked)
                return;
            door.ManualTriggerToggleDoor(isOpen, OnDoorTransitionFinished);
        }
        else
        {
            // An unregistered door gives IndexOf -1, which matches no index in
            // RequestOpenOnMaster, so the request does nothing.
            _photonView.RPC(nameof(RequestOpenOnMaster), _photonView.Owner, isOpen, _shipDoors.IndexOf(door));
        }
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetLockStateForDoors(bool shouldBeLocked)
    {
        for (int i = 0; i < _shipDoors.Count; i++)
        {
            _shipDoors[i].ManualTriggerLockState(shouldBeLocked);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetLockStateForAirlockDoors(bool shouldBeLocked)
    {
        for (int i = 0; i < AirlockDoors.Count; i++)
        {
            AirlockDoors[i].ManualTriggerLockState(shouldBeLocked);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetLockStateForDoor(AbstractDoor door, bool shouldBeLocked)
    {
        // clicking doors that are scheduled for removal
        if (!_shipDoors.Contains(door)) return;

        door.ManualTriggerLockState(shouldBeLocked);
    }

    /// <summary>
    /// Only doors whose DisconnectsZones returns true for this zone pair change lock state; other
    /// doors are left as they are.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetLockStateForDoorsBetweenZones(PlayerShipZoneTrigger.ZoneType zoneA, PlayerShipZoneTrigger.ZoneType zoneB, bool shouldBeLocked)
    {
        for (int i = 0; i < _shipDoors.Count; i++)
        {
            if (_shipDoors[i].DisconnectsZones(zoneA, zoneB))
            {
                _shipDoors[i].ManualTriggerLockState(shouldBeLocked);
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        // Photon writes on the owner and reads everywhere else, so WriteStream and ReadStream must
        // keep the same single-array layout.
        if (stream.IsWriting)
        {
            WriteStream(stream);
        } else
        {
            ReadStream(stream);
        }
    }

    // imposed lack of encapsulation due to difficulty of iterating all the synced properties
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ReadStream(PhotonStream stream)
    {
        // If the received object is not a byte array, the whole update is skipped.
        if (stream.ReceiveNext() is byte[] airlockSerializedStateArray) // apply from array
        {
            for (int i = 0; i < airlockSerializedStateArray.Length; i++)
            {
                byte door = airlockSerializedStateArray[i];

                // Clears the lock bit and keeps the state code; for example 17 becomes 1 (open,
                // lock requested) and 18 becomes 2.
                byte openState = (byte) (door & ~/*WasLocked*/16);

                // If the sender had more doors, this logs and ignores the extra bytes. If it had
                // fewer, the remaining local doors are simply not updated.
                if (i >= _shipDoors.Count)
                {
                    ErrorLog.Log($"State received {_shipDoors.Count} doors, but sender had {airlockSerializedStateArray.Length}. Desynced ships? WE RECEIVED {string.Join(",", airlockSerializedStateArray)}");
                    break;
                }

                var localDoor = _shipDoors[i];

                // debug tool
                if (localDoor == null)
                {
                    ErrorLog.Log($"local DOORS ARRAY {_shipDoors.Count} has empty doors and was not fully written out! RECEIVED ARRAY {string.Join(",", airlockSerializedStateArray)}");
                    break;
                }

                // A door that is transitioning keeps its state for now; a later update that still
                // differs will correct it.
                if (localDoor.IsTransitioning) continue;

                // Rebuilds the local code in the same scheme the writer uses and acts only when
                // the state code or the lock bit disagrees.
                if (openState != (localDoor.DoorLocker.BaseState()
                                    ? (byte) 3
                                    : (localDoor.DoorLocker.IsOpen ? (byte) 1 : (byte) 2))
                    || (door & /*WasLocked*/16) != (localDoor.DoorLocker.RequestedLockState ? 16 : 0))
                {
                    var reqLocked = (door & /*WasLocked*/16) != 0;

                    // An unlock clears IsLocked directly, while a lock goes through
                    // ManualTriggerLockState and only when the door is not already locked.
                    if (!reqLocked)
                    {
                        localDoor.DoorLocker.IsLocked = false;
                    }
                    else if (!localDoor.DoorLocker.IsLocked)
                    {
                        localDoor.ManualTriggerLockState(true);
                    }

                    switch (openState)
                    {
                        case 1:
                            localDoor.ManualTriggerToggleDoor(true, OnDoorTransitionFinished);

                            break;
                        case 2:
                            localDoor.ManualTriggerToggleDoor(false, OnDoorTransitionFinished);

                            break;
                        default:
                            // Code 3 toggles to IsOpen == InvertedStartingPosition; for example, a
                            // non-inverted open door gives true == false, so it closes.
                            localDoor.ManualTriggerToggleDoor(localDoor.DoorLocker.IsOpen == localDoor.InvertedStartingPosition, OnDoorTransitionFinished);

                            break;
                    }
                }
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void WriteStream(PhotonStream stream)
    {
        // Holds one byte per registered door, in list order.
        byte[] airlockSerializedStateArray = new byte[_shipDoors.Count];

        for (int i = 0; i < _shipDoors.Count; i++)
        {
            var locker = _shipDoors[i].DoorLocker;

            // For example, a closed door with a lock requested encodes as 2 | 16 = 18, and an
            // unlocked door in base state encodes as 3.
            airlockSerializedStateArray[i] = (byte) ((locker.BaseState()
                                                          ? 3
                                                          : (locker.DoorIsOpen()
                                                              ? 1
                                                              : 2))
                                                     | (locker.RequestedLockState ? 16 : 0));
        }

        stream.SendNext(airlockSerializedStateArray);
    }
    
    /// <summary>
    /// Runs on the owner and scans for the matching index; an out-of-range index matches nothing.
    /// Doors that are transitioning or locked are logged and left alone.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [PunRPC]
    public void RequestOpenOnMaster(bool open, int index, PhotonMessageInfo info)
    {
        for (int i = 0; i < _shipDoors.Count; i++)
        {
            var door = _shipDoors[i];

            if (i != index) continue;

            if (door.IsTransitioning)
            {
                ErrorLog.Log("Request sent while transitioning.");
                continue;
            }

            if (door.DoorLocker.IsLocked)
            {
                ErrorLog.Log(
                    $"State received {_shipDoors.Count} doors, but sender had {index}. Desynced ships?");
                continue;
            }

            var isOpen = _shipDoors[i].DoorLocker.IsOpen;

            // Reads as (open == isOpen) == Inverted; the toggle only runs when the request differs from
            // the current state, adjusted for inverted doors.
            if (open == isOpen == _shipDoors[i].InvertedStartingPosition)
            {
                // For example, a non-inverted closed door asked to open gives (true == false) ==
                // false, which is true, so it toggles. If it is already open, the test is false
                // and nothing happens.
                door.ManualTriggerToggleDoor(open, OnDoorTransitionFinished);

                break;
            }
        }
    }
    
    /// <summary>
    /// Uses the same index lookup, transition and lock guards, and inverted-aware toggle as
    /// RequestOpenOnMaster, on whichever peer receives it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [PunRPC]
    public void NotifyClientOfOutcome(bool open, int index, PhotonMessageInfo info)
    {
        for (int i = 0; i < _shipDoors.Count; i++)
        {
            AbstractDoor door = _shipDoors[i];

            if (i != index) continue;
            if (door.IsTransitioning)
            {
                ErrorLog.Log("Request sent while transitioning.");
                continue;
            }
            if (door.DoorLocker.IsLocked)
            {
                ErrorLog.Log($"State received {_shipDoors.Count} doors, but sender had {index}. Desynced ships?");
                continue;
            }

            var isOpen = _shipDoors[i].DoorLocker.IsOpen;

            if (open == isOpen == _shipDoors[i].InvertedStartingPosition)
            {
                door.ManualTriggerToggleDoor(open, OnDoorTransitionFinished);

                break;
            }
        }
    }
}
