/*
 * Runs the fabricator's two timed processes as coroutines: printing a copy of a carryable into the
 * print socket, and recycling whatever lands in the input socket. Each process moves its state
 * through Waiting and Finishing and back to Idle. Both states and the object being printed sit
 * behind property setters that raise their events on every assignment, which is how the animation
 * and networking code follow along. Printing pays alloy through the FabricatorModule promise
 * before the timed PostInsertProcess runs. Recycling starts itself when the input socket acquires
 * a carryable, then waits out tier-based durations from CarryableFactoryUtils before handing the
 * payload on.
 */
using System;
using System.Collections;
using Code.Utilities.Attributes;
using SYSALIN.Objects;
using SYSALIN.Ship;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using Gameplay.Carryables;
using Newtonsoft.Json.Linq;
using Opsive.UltimateCharacterController.Objects.CharacterAssist;
using RSG;
using UI.LoadoutTerminal;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Runtime.CompilerServices;

namespace Gameplay.Factory
{
    public partial class CarryableFactoryLogic : MonoBehaviour
    {
        public enum BlankClearProcessState
        {
            Waiting,
            Success,
            Failed
        }

        /// <summary>
        /// These are the backing delegates for the four events below. The property setters and the
        /// recycle coroutine invoke them directly.
        /// </summary>
        private Action<CarryableFactoryProcessState> _onRecyclerStateChanged;
        private Action<CarryableFactoryProcessState> _onPrintStateChanged;
        private Action<CarryableObject> _onRecyclerCarryableChanged;
        private Action<CarryableObject> _onObjectToPrintChanged;

        public System.Action<PurchasableItem, int> TryPrint;
        public Action<int> TryRecycle;
        /// <summary>
        /// Found on this object in Awake, it supplies the tier, the alloy store and the payment
        /// used by both processes.
        /// </summary>
        public FabricatorModule Fabricator;

        [SerializeField]
        public CarryablesSocketProvider socketProvider;

        [BoolToggleButtons("Can Print", "Cannot Print")]
        public bool CanPrint = false;

        [SerializeField]
        public int printSocketIndex = 0;

        [BoolToggleButtons("Can Recycle", "Cannot Recycle")]
        public bool CanRecycle = false;

        /// <summary>
        /// Set by InterruptRecycle and cleared by DoRecycleProcess once its finishing wait ends.
        /// </summary>
        public bool _recycleInterrupted = false;
        public CarryableFactoryProcessState _recycleState = CarryableFactoryProcessState.Idle;
        public Action<GUIDUnion> OnCarryableRecycled;
        public CarryableFactoryProcessState _printState = CarryableFactoryProcessState.Idle;
        public CarryableObject _objectToPrint;
        public JObject PrintObjectExtraData;

        public event Action<CarryableFactoryProcessState> RecyclerStateChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)] add => _onRecyclerStateChanged += value;
            [MethodImpl(MethodImplOptions.NoInlining)] remove => _onRecyclerStateChanged -= value;
        }

        public event Action<CarryableFactoryProcessState> PrintStateChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)] add => _onPrintStateChanged += value;
            [MethodImpl(MethodImplOptions.NoInlining)] remove => _onPrintStateChanged -= value;
        }

        public event Action<CarryableObject> RecyclerCarryableChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)] add => _onRecyclerCarryableChanged += value;
            [MethodImpl(MethodImplOptions.NoInlining)] remove => _onRecyclerCarryableChanged -= value;
        }

        public event Action<CarryableObject> ObjectToPrintChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)] add => _onObjectToPrintChanged += value;
            [MethodImpl(MethodImplOptions.NoInlining)] remove => _onObjectToPrintChanged -= value;
        }

        /// <summary>
        /// The setter raises RecyclerStateChanged on every assignment, even when the value is
        /// unchanged, so handlers must tolerate repeats.
        /// </summary>
        public CarryableFactoryProcessState RecycleState
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => _recycleState;
            [MethodImpl(MethodImplOptions.NoInlining)] set
            {
                _recycleState = value;
                _onRecyclerStateChanged?.Invoke(_recycleState);
            }
        }

        public CarryableFactoryProcessState PrintState
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => _printState;
            [MethodImpl(MethodImplOptions.NoInlining)] set
            {
                _printState = value;
                _onPrintStateChanged?.Invoke(_printState);
            }
        }

        /// <summary>
        /// Setting null, as the payment failure path and PostInsertProcess do, also raises
        /// ObjectToPrintChanged with null.
        /// </summary>
        public CarryableObject ObjectToPrint
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => _objectToPrint;
            [MethodImpl(MethodImplOptions.NoInlining)] set
            {
                _objectToPrint = value;
                _onObjectToPrintChanged?.Invoke(_objectToPrint);
            }
        }

        /// <summary>
        /// Indexes the provider's socket list, so printSocketIndex must lie inside Sockets.
        /// </summary>
        public CarryablesSocket PrintSocket
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => socketProvider.Sockets[printSocketIndex];
        }

        public CarryablesSocket RecycleSocket
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => socketProvider.InputCarryablesSocket;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Awake()
        {
            // Start subscribes to this module's OnTierChange, so the lookup must succeed here.
            // Awake always runs before Start on the same component.
            Fabricator = GetComponent<FabricatorModule>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            // Every carryable the input socket acquires goes through the passthrough filter and
            // may start a recycle with an amount of 1.
            RecycleSocket.OnAcquireCarryable += TryAutoRecyclePassthrough;

            Fabricator.OnTierChange += OnFabricatorUpgraded;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDestroy()
        {
            // When the socket provider is already destroyed, the method returns before both
            // unsubscriptions.
            if (!socketProvider) return;
            // The socket itself may already be destroyed while the provider is not. That exception
            // is swallowed so the Fabricator unsubscription still runs.
            try
            {
                RecycleSocket.OnAcquireCarryable -= TryAutoRecyclePassthrough;
            }
            catch (MissingReferenceException ex)
            {
            }

            Fabricator.OnTierChange -= OnFabricatorUpgraded;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnFabricatorUpgraded(int newTier)
        {
            // This only looks up and logs the cost for the new tier, and newTier must be a valid
            // index into FabricatorTierCost.
            var newAlloyCost = ShipUpgradeConstants.FabricatorTierCost[newTier];
            this.Log($"Updated Source Alloy Cost: {newAlloyCost}");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TryAutoRecyclePassthrough(ICarrier _, CarryableObject carryable, ICarrier __)
        {
            // Because && binds tighter than ||, this returns when a recycle is already running, or
            // when the carryable is a Blank with no CurrentMission. A carryable without a
            // CarryableFabricationState passes whenever the recycler is Idle.
            if (RecycleState != CarryableFactoryProcessState.Idle ||
                carryable.TryGetComponent(out CarryableFabricationState state) &&
                state.State == CarryableFabricationState.States.Blank &&
                !state.CurrentMission)
                return;
            
            TryAutoRecycle(carryable);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Print(CarryableObject toPrintObject, int cost, JObject extraData = null)
        {
            // Returns at once, and the print runs over later frames inside the coroutine.
            StartCoroutine(DoPrintProcess(toPrintObject, cost, extraData));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanAutoRecycleItem(GUIDUnion guid)
        {
            // All three tests must pass: not sold or pending according to GetItemLearnability,
            // known to the active scene, and a Rarity no higher than the current tier. For
            // example, Rarity 2 at tier 3 passes and Rarity 4 at tier 3 does not.
            var objectInfo = SceneManager.GetActiveScene().FindObject(guid);
            CarryableFactoryUtils.GetItemLearnability(guid, out var recyclingAllowed, out _, out _);
            return recyclingAllowed && objectInfo != null && objectInfo.Rarity <= Fabricator.CurrentTier;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Recycle(int amount)
        {
            StartCoroutine(DoRecycleProcess(amount));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator DoPrintProcess(CarryableObject toPrintObject, int cost, JObject extraData = null)
        {
            // The state and target are published before the copy exists, so listeners see Waiting
            // together with the new ObjectToPrint.
            PrintState = CarryableFactoryProcessState.Waiting;
            ObjectToPrint = toPrintObject;
            PrintObjectExtraData = extraData;

            // The copy is made, marked Printed and socketed before payment is settled. The failure
            // path drops it back at the print socket's source.
            var copiedCarryable = Instantiate(toPrintObject);
            var state = copiedCarryable.GetComponent<CarryableFabricationState>();
            state.State = CarryableFabricationState.States.Printed;
            PrintSocket.InsertImmediate(copiedCarryable, true);

            // Deduct alloy 
            Action paymentSuccess = () => { StartCoroutine(PostInsertProcess()); };
            Action<Exception> paymentFail = ex =>
            {
                Debug.LogException(ex);
                PrintState = CarryableFactoryProcessState.Idle;
                ObjectToPrint = null;
                // Return object to source
                copiedCarryable.Drop(PrintSocket.Source.position, PrintSocket.Source.rotation);
            };
            // Payment settles through the promise chain, possibly frames later. The coroutine
            // itself ends on the next frame without waiting for it.
            Fabricator.TryPayAlloy(cost).Then(paymentSuccess).Catch(paymentFail);
            yield return 0;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public IEnumerator PostInsertProcess()
        {
            // The first call sets both trailing SocketState arguments to Unavailable for the
            // length of the print wait.
            CarryablesSocket interactable = PrintSocket;
            interactable.SetSocketState(interactable.IsInput, true, interactable.IsOutput, false, SocketState.Unavailable, SocketState.Unavailable, false);
            interactable.BlockNextTaker(false);

            //Wait for duration of print process
            yield return new WaitForSeconds(CarryableFactoryUtils.GetCopierAnimationDuration(
                CarryableFactoryProcessState.Waiting,
                Fabricator));

            // After the wait, the last socket state becomes Provider while the print state moves
            // to Finishing.
            interactable.SetSocketState(interactable.IsInput, true, interactable.IsOutput, false, SocketState.Unavailable, SocketState.Provider, false);
            PrintState = CarryableFactoryProcessState.Finishing;
            // The copy is read back from the socket rather than passed in, so this relies on the
            // payload still being in place after the wait.
            var copiedCarryable = PrintSocket.Payload;
            var state = copiedCarryable.GetComponent<CarryableFabricationState>();

            CarryableObjectInfo carryableObjectInfo =
                SceneManager.GetActiveScene().FindObject(copiedCarryable.ContainerGuid);
            // UI completion checks under this object refresh only after the object info finishes
            // loading. A missing info is logged, and the print still completes.
            if (carryableObjectInfo)
                carryableObjectInfo.OnInfoLoaded(() =>
                {
                    gameObject.With<Component>(component =>
                    {
                        foreach (var action in component.GetComponentsInChildren<UICompletionCheck>())
                        {
                            action.AutoRefreshData(carryableObjectInfo);
                        }
                    });
                });
            else
                Debug.LogError("carryableObjectInfo is null for " + copiedCarryable.name);

            state.CheckDataMatchesObject();

            // The copy leaves the socket before the state returns to Idle, so Idle listeners see
            // an empty print socket.
            PrintSocket.RemoveToCarrier();
            PrintState = CarryableFactoryProcessState.Idle;
            ObjectToPrint = null;
            yield return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TryAutoRecycle(CarryableObject obj)
        {
            // The carryable argument is not used, and every auto recycle adds exactly 1 alloy.
            Recycle(1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator DoRecycleProcess(int amount)
        {
            // From here TryAutoRecyclePassthrough ignores further acquisitions, because the state
            // is no longer Idle.
            RecycleState = CarryableFactoryProcessState.Waiting;

            CarryablesSocket interactable = RecycleSocket;
            // The input socket's payload is read at once, so a carryable with an AlloyContainer
            // must already sit there. Its AlloyAmount grows by amount before any wait.
            AlloyContainer alloyContainer = socketProvider.InputCarryablesSocket.Payload.GetComponent<AlloyContainer>();
            alloyContainer.AlloyAmount += amount;

            yield return new WaitForSeconds(CarryableFactoryUtils.GetRecycleAnimationDuration(
                CarryableFactoryProcessState.Waiting,
                Fabricator));

            // If no blank was collected
            if (interactable.Payload == null)
            {
                // The payload left during the wait, so the process ends Idle and Fabricator.Alloy
                // is not credited.
                RecycleState = CarryableFactoryProcessState.Idle;
            }
            else
            {
                // Update alloy
                Fabricator.Alloy.Add(amount);

                // Both trailing socket states become Provider for the finishing phase.
                interactable.SetSocketState(interactable.IsInput, false, interactable.IsOutput, true, SocketState.Provider, SocketState.Provider, false);
                RecycleState = CarryableFactoryProcessState.Finishing;

                // Wait out windup duration
                yield return new WaitForSeconds(CarryableFactoryUtils.GetTotalRecycleAnimationDuration(
                    Fabricator));
                // reset overheat prevention measure
                _recycleInterrupted = false;

                // The payload is checked again because it can be taken during the finishing wait.
                // Blank crates are reported through RecyclerCarryableChanged, and anything else
                // through OnCarryableRecycled with its container guid.
                if (interactable.Payload != null)
                {
                    var carriedCarryable = interactable.Payload;
                    if (CarryableFactoryUtils.IsBlankCrate(carriedCarryable.ContainerGuid))
                    {
                        _onRecyclerCarryableChanged?.Invoke(carriedCarryable);
                    }
                    else
                    {
                        this.Log("Recycled: " + carriedCarryable.ContainerGuid, LogCategoryConstants.Performance);
                        OnCarryableRecycled?.Invoke(carriedCarryable.ContainerGuid);
                    }

                    interactable.RemoveToCarrier();
                }

                // Wait for a small portion of the total window, then pick up the next object.
                float pickupDelay = 0.2f;
                // A queued carryable is moved in after 0.2 s and the queue is unblocked. The
                // socket is freed after another 0.1 s, so the next item waits 0.3 s in all.
                if (interactable.QueuedObject)
                {
                    socketProvider.QueuedOrSocket(interactable.QueuedObject, false);
                    yield return new WaitForSeconds(pickupDelay);
                    _onRecyclerCarryableChanged?.Invoke(interactable.QueuedObject);
                    socketProvider.BlockQueue(false);
                    yield return new WaitForSeconds(0.1f);
                    interactable.FreeCarryablesSocket();
                }
            }

            //Process complete, reset state
            if (RecycleState == CarryableFactoryProcessState.Finishing)
                RecycleState = CarryableFactoryProcessState.Idle;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InterruptRecycle(ICarrier carrier, CarryableObject carryableObject)
        {
            // Only a real carrier counts. The state goes to Idle at once, the flag is set and
            // listeners get the carryable. The coroutine's closing check then leaves Idle alone,
            // because it only resets from Finishing.
            if (carrier != null)
            {
                RecycleState = CarryableFactoryProcessState.Idle;
                _recycleInterrupted = true;
                _onRecyclerCarryableChanged?.Invoke(carryableObject);
            }
        }
    }
}
