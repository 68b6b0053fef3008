/*
 * Holds the ship's void-jump state machine: Awake builds one instance of each of the seven states
 * and makes Inactive active. Transitions run OnExit on the old state, swap, run OnEnter on the new
 * one, then raise StateChanged with the previous state. FixedUpdate ticks the active state except
 * in the two exit-vector states, which Update ticks instead. Photon streams only the active
 * state's data, while RPCs share the from-sector index and the destination index. EnterSector and
 * EnterVoid switch between sector and void, and on the owner they set override flags on every
 * station control and room.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Client;
using SYSALIN.Space;
using ExitGames.Client.Photon;
using Gameplay.SpacePlatforms;
using Gameplay.Utilities;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;

namespace Gameplay.Ship.VoidJump
{
    public partial class VoidJumpSystem : MonoBehaviour, IPunObservable, IModifierSource, IInRoomCallbacks
    {
        /// <summary>
        /// Only used to decide whether SetDestinationSector dispatches its destination-set event.
        /// </summary>
        public PlayerControlledShip PlayerShip;
        public MovingSpacePlatform PlayerShipPlatform;
        /// <summary>
        /// Awake adds this component to the view's observed list so OnPhotonSerializeView gets
        /// called.
        /// </summary>
        public PhotonView photonView;
        [NonSerialized]
        public IVoidJumpSystemHook ActiveSystemHook = null;

        // Destination
        [NonSerialized]
        public GameSessionSector FromSector = null;

        public event Action<GameSessionSector> OnSectorEnter;
        public event Action OnVoidEntered;

        /// <summary>
        /// The list order sets the index that activeStateIndex stores and ChangeActiveStateByIndex
        /// takes, so all peers need the same order.
        /// </summary>
        public List<VoidJumpState> states;
        public VoidJumpState activeState;
        public int activeStateIndex;

        public VoidJumpState ActiveState => activeState;

        public GameSessionSector DestinationSector
        {
            get
            {
                GameSessionSectorRoute activeRoute = GameSessionDataManager.ActiveSession.Route;
                int destinationSectorIndex = activeRoute.DestinationSectorIndex;
                GameSessionSectorCollection sectorContainer = activeRoute.SectorCollection;
                // If FromSector's type is Sector the index is looked up in Sectors, otherwise in
                // VoidSectors. Example: FromSector is a Sector and the index is 2, so the result
                // is Sectors[2]. Unlike the ElementAtOrDefault lookups in the RPCs, a bad index
                // here throws.
                GameSessionSector destinationSector = FromSector.SectorType == SectorTypes.Sector
                    ? sectorContainer.Sectors[destinationSectorIndex]
                    : sectorContainer.VoidSectors[destinationSectorIndex];

                return destinationSector;
            }
        }

        /// <summary>
        /// Receives the state that was left; the new one is already in ActiveState when it fires.
        /// </summary>
        public Action<VoidJumpState> StateChanged;
        /// <summary>
        /// Static, so it is shared by every instance and overwritten by each InitializeStates call;
        /// GetPhase reads it.
        /// </summary>
        public static IEnumerable VoidJumpStatesValues;

        public void Awake()
        {
            // States are built before the component is observed, so serialization never meets a
            // null activeState.
            InitializeStates();
            photonView.ObservedComponents.Add( this );
        }

        public void Start()
        {
        }

        public IEnumerator UnloadContainers()
        {
            yield break;
        }

        public void InitializeStates()
        {
            states = new()
            {
                new VoidJumpInactive
                {
                    voidJumpSystem = this
                },
                new VoidJumpSpinningUp()
                {
                    voidJumpSystem = this
                },
                new VoidJumpTravellingStable()
                {
                    voidJumpSystem = this
                },
                new VoidJumpTravellingUnstable()
                {
                    voidJumpSystem = this
                },
                new VoidJumpInterdiction()
                {
                    voidJumpSystem = this
                },
                new VoidJumpSpinningDown()
                {
                    voidJumpSystem = this
                },
                new VoidJumpApproachingDestination()
                {
                    voidJumpSystem = this
                },
            };

            VoidJumpStatesValues = GetVoidJumpStateValues;

            // activeState is still null here, so OnExit is skipped and Inactive's OnEnter gets
            // null as its previous state.
            ChangeActiveState<VoidJumpInactive>();
        }

        public void ChangeActiveState<S>() where S : VoidJumpState
        {
            // Matches the first state that is S or derives from it; S must be one of the kinds
            // built in InitializeStates.
            VoidJumpState stateToChangeTo = states.Find( s => s is S );
            // Re-entering the current state does nothing, so OnEnter is not rerun and its timers
            // are not restarted.
            if (stateToChangeTo == activeState)
                return;

            // The old state learns its successor before the swap, and the new state learns its
            // predecessor after it. StateChanged fires last, so listeners already see the new
            // state as active.
            activeState?.OnExit(stateToChangeTo);
            VoidJumpState previousState = activeState;
            activeState = stateToChangeTo;
            activeState.OnEnter(previousState);
            activeStateIndex = states.IndexOf( activeState );
            StateChanged?.Invoke(previousState);
        }
        
        public void ChangeActiveStateByIndex(int newActiveStateIndex)
        {
            // Only the upper bound is checked; a negative index fails in the list indexer instead.
            if (newActiveStateIndex >= states.Count)
            {
                throw new Exception($"Cannot switch Void Jump state to index out of bounds of states list. Index: {newActiveStateIndex}");
            }
            
            VoidJumpState newActiveState = states[newActiveStateIndex];
            if (newActiveState == activeState)
            {
                return;
            }
            
            // Unlike ChangeActiveState there is no null check, so this needs an active state,
            // which Awake sets up.
            activeState.OnExit(newActiveState);
            VoidJumpState previousActiveState = activeState;
            activeState = newActiveState;
            activeState.OnEnter(previousActiveState);
            activeStateIndex = newActiveStateIndex;
            StateChanged?.Invoke(previousActiveState);
        }

        public void ExitVectorSet( bool isSet )
        {
            // RpcTarget.All includes the caller, so the local state changes through the RPC as
            // well.
            photonView.RPC( nameof(ExitVectorSetInternal), RpcTarget.All, isSet );
        }

        [PunRPC]
        public void ExitVectorSetInternal( bool isSet )
        {
            // true leads to unstable travel, false to stable travel.
            if (isSet == true)
            {
                ChangeActiveState<VoidJumpTravellingUnstable>();
            }
            else
            {
                ChangeActiveState<VoidJumpTravellingStable>();
            }
        }
        
        public bool TrySetAsActiveSystemHook(IVoidJumpSystemHook systemHook)
        {
            // Only the first hook is accepted; in this code only OnDestroy clears it.
            if (ActiveSystemHook != null)
            {
                return false;
            }

            ActiveSystemHook = systemHook;
            return true;
        }

        public void FixedUpdate()
        {
            // FixedUpdate and Update split the ticking between them by state, so the active state
            // is ticked by only one of the two loops.
            if (IsExitVectorSet() == true)
                return;
            
            activeState.UpdateState();
        }

        /// <summary>
        /// The outside call that advances the states FixedUpdate leaves out once the exit vector is
        /// set: their own timers push the ship (SpinningDown) and start the jump
        /// (ApproachingDestination), once a frame.
        /// </summary>
        public void Update()
        {
            if (IsExitVectorSet())
            {
                activeState.UpdateState();
            }
        }

        public void SendSignal( VoidJumpSignal signal )
        {
            // Each state decides what a signal means; the states shown here act only on
            // Deactivate.
            activeState.ResolveSignal( signal );
        }

        public VoidJumpState GetState<S>() where S : VoidJumpState
        {
            // Returns null if no state of that kind is in the list.
            return states.Find(s => s is S);
        }

        /// <summary>
        /// The state changes before FromSector moves to the destination, and listeners receive the
        /// new sector; the sector controller then tells the session's listeners.
        /// </summary>
        public void EnterSector()
        {
            // The state changes before DestinationSector is read. An OnExit can change
            // FromSector's type, as spinning-up does, and that type selects the list the getter
            // reads.
            ChangeActiveState<VoidJumpTravellingStable>();
            FromSector = DestinationSector;
            OnSectorEnter?.Invoke(FromSector);
            SectorController.EnterSector(FromSector);
            
            // The objects are found before the multiplayer check, so in single player the method
            // returns without overriding them.
            VoidJumpStationCtrl[] stationCtrls = FindObjectsOfType<VoidJumpStationCtrl>();
            VoidJumpRoom[] rooms = FindObjectsOfType<VoidJumpRoom>();

            if (SharedNetworkUtils.isMultiplayer == false)
                return;

            // A non-owner sends its new from-sector index to the owner and skips the overrides,
            // which only the owner applies.
            if (photonView.IsMine == false)
            {
                photonView.RPC( nameof(CommunicateFromSectorIndex), photonView.Owner, FromSector.Index );
                return;
            }

            foreach (VoidJumpStationCtrl stationCtrl in stationCtrls)
            {
                stationCtrl.Override( true );
            }
            
            foreach (VoidJumpRoom room in rooms)
            {
                room.Override(true);
            }
        }

        public void EnterVoid()
        {
            // Entering the void starts spin-up, and OnVoidEntered fires after the new state's
            // OnEnter.
            ChangeActiveState<VoidJumpSpinningUp>();
            OnVoidEntered?.Invoke();

            VoidJumpStationCtrl[] stationCtrls = FindObjectsOfType<VoidJumpStationCtrl>();
            VoidJumpRoom[] rooms = FindObjectsOfType<VoidJumpRoom>();

            if (SharedNetworkUtils.isMultiplayer == false)
                return;

            // As in EnterSector, only the owner applies overrides, here set to false.
            if (photonView.IsMine == false)
                return;
            
            foreach (VoidJumpStationCtrl stationCtrl in stationCtrls)
            {
                stationCtrl.Override( false );
            }
            
            foreach (VoidJumpRoom room in rooms)
            {
                room.Override(false);
            }
        }

        public void OnPhotonSerializeView( PhotonStream stream, PhotonMessageInfo info )
        {
            // Each state reads exactly the fields it writes, so this depends on writer and reader
            // having the same kind of state active.
            if (stream.IsWriting)
            {
                activeState.WriteData( stream, info );
            }
            else
            {
                activeState.ReadData( stream, info );
            }
        }

        [PunRPC]
        public void CommunicateFromSectorIndex(int sectorIndex)
        {
            // ElementAtOrDefault gives null past the end, so a bad index is logged and ignored.
            // The lookup uses Sectors only, never VoidSectors.
            GameSessionSector sector = GameSessionDataManager.ActiveSession.Route.SectorCollection.Sectors.ElementAtOrDefault(sectorIndex);
            if (sector == null)
            {
                Debug.LogWarning($"Received out of range from sector index: {sectorIndex}");
                return;
            }

            FromSector = sector;
        }
        
        [PunRPC]
        public void SetDestinationSector( int index )
        {
            GameSessionSectorCollection sectorCollection = GameSessionDataManager.ActiveSession.Route.SectorCollection;
            // The index first has to name an entry in Sectors, and that entry's type picks the
            // destination list. Example: index 3 with Sectors[3] of type Sector gives
            // VoidSectors[3]; otherwise the result is Sectors[3].
            GameSessionSector fromSector = GameSessionDataManager.ActiveSession.Route.SectorCollection.Sectors.ElementAtOrDefault(index);
            if (fromSector == null)
            {
                Debug.LogWarning($"Received out of range destination sector index: {index}");
                return;
            }

            GameSessionSector destinationSector;
            // If it's in a sector look for next void sector
            if (fromSector.SectorType == SectorTypes.Sector)
            {
                destinationSector = sectorCollection.VoidSectors.ElementAtOrDefault(index);
            }
            else // If it's in void, look for next sector
            {
                destinationSector = sectorCollection.Sectors.ElementAtOrDefault(index);
            }

            if (destinationSector == null)
            {
                Debug.LogWarning($"Received out of range destination sector index: {index}");
                return;
            }

            // Only the index is stored, and the DestinationSector getter resolves it again from
            // FromSector's type on each read.
            GameSessionDataManager.ActiveSession.Route.DestinationSectorIndex = index;
            if (PlayerShip != null)
            {
                global::SYSALIN.Game.Missions.GameEventDispatcher.Dispatch<GameSessionSector>(global::SYSALIN.Game.Missions.GlobalEvents.Player_Ship_Destination_Sector_Set, destinationSector);
            }
        }

        public void OnPlayerEnteredRoom( Photon.Realtime.Player newPlayer )
        {
            if (photonView.IsMine)
            {
                // The owner gives each joining player its current from-sector index so the
                // newcomer starts from the same sector.
                photonView.RPC( nameof(CommunicateFromSectorIndex), newPlayer, FromSector.Index );
            }
        }

        public void OnPlayerLeftRoom( Photon.Realtime.Player otherPlayer )
        {
        }

        public void OnRoomPropertiesUpdate( ExitGames.Client.Photon.Hashtable propertiesThatChanged )
        {
        }

        public void OnPlayerPropertiesUpdate( Photon.Realtime.Player targetPlayer, ExitGames.Client.Photon.Hashtable changedProps )
        {
        }

        public void OnMasterClientSwitched( Photon.Realtime.Player newMasterClient )
        {
        }

        public static Type GetPhase( int index )
        {
            // Only a List<object> or object[] holding Type values works here; any other stored
            // value throws, and a bad index throws from the indexer.
            return VoidJumpStatesValues switch
            {
                List<object> namedStates => (Type)namedStates[index],
                object[] namedStates => (Type)namedStates[index],
                _ => throw new Exception("unknown 'IEnumerator generic type'"),
            };
        }

        public bool IsExitVectorSet()
        {
            // These two states count as having the exit vector set, which switches ticking from
            // FixedUpdate to Update.
            return activeState is VoidJumpSpinningDown
                || activeState is VoidJumpApproachingDestination;
        }

        public void OnDestroy()
        {
            // Clears the hook so nothing keeps a reference to it once this component is destroyed.
            ActiveSystemHook = null;
        }

        public void DebugPlayEffectsForTransitionIntoExitVectorSet()
        {
            VoidJumpFeedbacks.PlayVoidJumpBeginUnstableJumpCompleteFeedback();
            VoidJumpFeedbacks.PlayVoidJumpEngageFeedback();
        }

        public void DebugPlayEffectsForTransitionIntoRotating()
        {
            VoidJumpFeedbacks.PlayVoidJumpEngageFeedback();
        }

        public void DebugPlayEffectsForTransitionIntoSpinningUp()
        {
            VoidJumpFeedbacks.PlayVoidJumpEngageFeedback();
        }

        public void DebugPlayEffectsForTransitionIntoTravelling()
        {
            VoidJumpFeedbacks.PlayVoidJumpPrepareForFarJumpFeedback();
            VoidJumpFeedbacks.PlayVoidJumpEngageFeedback();
        }

        public void DebugPlayEffectsForTransitionIntoApproachingDestination()
        {
            VoidJumpFeedbacks.PlayVoidJumpStartUnstableJumpFeedback();
            VoidJumpFeedbacks.PlayVoidJumpEngageFeedback();
        }

        public void DebugPlayEffectsForTransitionIntoSpinningDown()
        {
            VoidJumpFeedbacks.PlayVoidJumpStartUnstableJumpFeedback();
            VoidJumpFeedbacks.PlayVoidJumpEngageFeedback();
        }

        public void DebugPlayEffectsForTransitionIntoInactive()
        {
            VoidJumpFeedbacks.PlayVoidJumpBeginUnstableJumpCompleteFeedback();
            VoidJumpFeedbacks.PlayVoidJumpEngageFeedback();
        }


        /// <summary>
        /// These context-menu entries call ChangeActiveState directly and skip the states' own
        /// timed transitions. The label names the state entered, not the method.
        /// </summary>
        [ContextMenu("Debug SpinningDown")]
        public void DebugTransitionToExitVectorSetState()
        {
            ChangeActiveState<VoidJumpSpinningDown>();
            DebugPlayEffectsForTransitionIntoExitVectorSet();
            // Plays two more feedbacks on top of the ones the helper already played.
            VoidJumpFeedbacks.PlayVoidJumpBeginUnstableJumpCompleteFeedback();
            VoidJumpFeedbacks.PlayVoidJumpStartUnstableJumpFeedback();
        }

        [ContextMenu("Debug SpinningUp")]
        public void DebugTransitionToRotatingState()
        {
            ChangeActiveState<VoidJumpSpinningUp>();
            DebugPlayEffectsForTransitionIntoRotating();
        }

        [ContextMenu("Debug TravellingStable")]
        public void DebugTransitionToSpinningUpState()
        {
            ChangeActiveState<VoidJumpTravellingStable>();
            DebugPlayEffectsForTransitionIntoSpinningUp();
        }

        [ContextMenu("Debug TravellingUnstable")]
        public void DebugTransitionToTravellingState()
        {
            ChangeActiveState<VoidJumpTravellingUnstable>();
            DebugPlayEffectsForTransitionIntoTravelling();
        }

        [ContextMenu("Debug Approaching Destination")]
        public void DebugTransitionToApproachingDestinationState()
        {
            ChangeActiveState<VoidJumpApproachingDestination>();
            DebugPlayEffectsForTransitionIntoApproachingDestination();
        }

        [ContextMenu("Debug Spinning Down Destination")]
        public void DebugTransitionToSpinningDownState()
        {
            ChangeActiveState<VoidJumpSpinningDown>();
            DebugPlayEffectsForTransitionIntoSpinningDown();
        }

        [ContextMenu("Debug Interdiction")]
        public void DebugTransitionToTravellingUnstable()
        {
            // The interdiction entry plays no feedback.
            ChangeActiveState<VoidJumpInterdiction>();
        }

        [ContextMenu("Debug Inactive")]
        public void DebugTransitionToInterdiction()
        {
            ChangeActiveState<VoidJumpInactive>();
            DebugPlayEffectsForTransitionIntoInactive();
        }

        [ContextMenu("Debug Inactive")]
        public void DebugTransitionToInactiveState()
        {
        }
    }
}
