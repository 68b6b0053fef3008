/*
 * Networked payload carryable with a four-state priming machine: Idle, Primed, ReleasedPrimed and
 * Triggered. Local events such as pick-up, drop and the priming timer in Update broadcast the new
 * state through the NotifyStateChange RPC via the server, and every client, the sender included,
 * applies it in ChangeState. ChangeState calls Prime or Unprime, or starts one of two trigger
 * coroutines; these raise the Action events that PayloadGameplayEffect components subscribe to.
 * The awaitingOwnershipChange flag links the RPC path to OnOwnerChange, so the trigger effect can
 * also start when Photon ownership reaches the local player.
 */
using System;
using System.Collections;
using UnityEngine;
using Opsive.UltimateCharacterController.Objects.CharacterAssist;
using Photon.Pun;
using SYSALIN.Client.Player.Interactions.Build;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Modules.PayloadLauncher;
using SYSALIN.Space;
using Gameplay.Carryables;
using Photon.Realtime;
using ResourceAssets;
using UnityEngine.Serialization;

namespace SYSALIN.Ship.Object
{
    public class Payload : InteractiveCarryable, IInRoomCallbacks
    {
        public enum PayloadState
        {
            Idle,
            Primed,
            ReleasedPrimed, //residual state used when dropped, postman pat, or thrown while primed.
            Triggered
        }

        public const float NO_ATTRACT_TIME = 1.5f;

        public PayloadState state = PayloadState.Idle;
        public PayloadState State => state;

        [SerializeField] public int delayedTriggerMs = 500; //exposed to tweak for different payloads

        [FormerlySerializedAs("OverridesIKTargetsOnThrow")]
        public Boolean CustomThrowBehavior = true;
        public AbilityIKTarget[] IKTargetsOnThrow;
        public Vector3 LocalThrowPullbackOffset;

        /// <summary>
        /// Set by Prime and cleared by Unprime and on pick-up; TargetPosition and the missile
        /// effect read it.
        /// </summary>
        [NonSerialized] public PayloadLauncherModule Launcher;

        /// <summary>
        /// Holds the timed trigger coroutine that ChangeState starts for the Triggered state.
        /// </summary>
        public Coroutine delayedTriggerCoroutine;

        /// <summary>
        /// PayloadGameplayEffect.Awake subscribes its handlers to each of these events.
        /// </summary>
        public Action<Payload> OnPrimingStarted;
        public Action<Payload> OnPrimingCompleted;
        public Action<Payload> OnPrimingStopped;
        public Action<Payload> OnLaunched;
        public Action<Payload> OnTriggered;
        public Action<Payload> OnUnprimed;

        /// <summary>
        /// With a launcher, the target point is one unit above the launcher owner's position;
        /// without one it is null.
        /// </summary>
        public override Vector3? TargetPosition =>
            Launcher ? Launcher.OwnerController.transform.position + Vector3.up : (Vector3?)null;

        /// <summary>
        /// Set by NotifyStateChange for ReleasedPrimed and Triggered, and cleared when either
        /// trigger path runs.
        /// </summary>
        public bool awaitingOwnershipChange = false;
        /// <summary>
        /// Time.time at which a primed payload becomes ReleasedPrimed in Update; -1 means no timer
        /// is running. Example: delayedTriggerMs 500 started at Time.time 10 gives 10.5.
        /// </summary>
        public float primedLaunchTime = -1f;

        public override void OnEnable()
        {
            // Registering with PhotonNetwork lets the IInRoomCallbacks methods below receive room
            // events while the object is enabled; OnDisable removes the registration.
            base.OnEnable();
            PhotonNetwork.AddCallbackTarget(this);
        }

        public override void OnDisable()
        {
            base.OnDisable();
            PhotonNetwork.RemoveCallbackTarget(this);
        }

        public void OnBeingPickedUpByPlayer(ICarrier newCarrier)
        {
            // A ReleasedPrimed payload keeps its state when picked up; any other state is reset to
            // Idle on all clients.
            if (state != PayloadState.ReleasedPrimed)
                photonView.RPC(nameof(NotifyStateChange), RpcTarget.AllViaServer, (byte)PayloadState.Idle);

            // The launcher is cleared locally at once, before the Idle RPC comes back.
            Launcher = null;
        }

        public void OnBeingDropped(ICarrier previousCarrier)
        {
            if (state == PayloadState.Primed)
            {
                // This happens when someone dies with a primed payload,
                // so we switch the state so that the payload doesn't
                // attract.
                photonView.RPC(nameof(NotifyStateChange), RpcTarget.AllViaServer, (byte)PayloadState.ReleasedPrimed);
            }
            else
            {
                // Any state other than Primed is sent as Idle, which ChangeState handles through
                // Unprime.
                photonView.RPC(nameof(NotifyStateChange), RpcTarget.AllViaServer, (byte)PayloadState.Idle);
            }
        }

        /// <summary>
        /// A payload in the Triggered state is not attractable, whatever the base class allows.
        /// </summary>
        public override bool CanBeAttracted => base.CanBeAttracted &&
                                               state != PayloadState.Triggered;

        public System.Collections.IEnumerator DelayedTriggerEffectCoroutine()
        {
            // Waits delayedTriggerMs in real time and exposes the expected end in primedLaunchTime
            // for Update. It then raises OnTriggered unless the state has become Triggered by
            // then. The wait uses unscaled time, while Update compares against scaled Time.time;
            // the two match when the time scale is 1.
            if (state != PayloadState.Triggered)
            {
                primedLaunchTime = Time.time + delayedTriggerMs / 1000f;
                yield return new WaitForSecondsRealtime(delayedTriggerMs / 1000f); //Wait For Server to Send Payload Back to Us

                primedLaunchTime = -1f;
                if (state != PayloadState.Triggered)
                {   
                    OnTriggered.Invoke(this);
                }
            }
        }

        public override void OnOwnerChange(Player newOwner, Player previousOwner)
        {
            base.OnOwnerChange(newOwner, previousOwner);

            // When an earlier ReleasedPrimed or Triggered RPC set the flag and ownership has just
            // passed to the local player, this client runs the owner's trigger path.
            if (awaitingOwnershipChange && photonView.Owner == PhotonNetwork.LocalPlayer)
            {
                StartCoroutine(DelayedMasterOwnedTriggerEffect());
            }
        }

        public System.Collections.IEnumerator DelayedMasterOwnedTriggerEffect()
        {
            // The flag is cleared before the frame wait, so a check in OnOwnerChange or
            // ChangeState during the wait does not start a second copy unless a new RPC sets the
            // flag again.
            awaitingOwnershipChange = false;
            yield return null;

            primedLaunchTime = -1f;
            OnTriggered.Invoke(this);
            // After raising OnTriggered locally, the owner broadcasts Triggered to every client
            // via the server.
            photonView.RPC(nameof(NotifyStateChange), RpcTarget.AllViaServer, (byte)PayloadState.Triggered);
        }


        public override void Update()
        {
            base.Update();

            // Runs only while a timer set by DelayedTriggerEffectCoroutine is pending.
            if (primedLaunchTime >= 0)
            {
                // Leaving Primed before the deadline cancels the timer.
                if (state != PayloadState.Primed)
                {
                    primedLaunchTime = -1f;
                }
                else if (Time.time >= primedLaunchTime)
                {
                    // The local state changes before the RPC is sent. When the broadcast returns
                    // here, ChangeState finds the state already ReleasedPrimed and does not raise
                    // OnPrimingStopped on this client; clients that are still Primed do raise it.
                    state = PayloadState.ReleasedPrimed;
                    primedLaunchTime = -1f;

                    photonView.RPC(nameof(NotifyStateChange), RpcTarget.AllViaServer, (byte)PayloadState.ReleasedPrimed);
                }
            }
        }
        
        public sealed override void StartInteraction()
        {
            // Priming needs a PayloadLauncherModule among this object's children that reports
            // CanLaunchPayload; otherwise the interaction does nothing.
            if (GetComponentInChildren<PayloadLauncherModule>() is PayloadLauncherModule launcher && launcher.CanLaunchPayload)
            {
                launcher.CurrentPayload = this;

                Prime(launcher);
            }
        }

        public sealed override void CompleteInteraction()
        {
            // completing the interaction with the payload
            // is basically a noop
        }

        public void Prime(PayloadLauncherModule launcher)
        {
            // Calls made while already Primed are ignored, so the audio event and OnPrimingStarted
            // fire once per priming. The launcher must be non-null, because its GameObject is read
            // right after it is stored.
            if (state != PayloadState.Primed)
            {
                state = PayloadState.Primed;

                Launcher = launcher;

                FireHandPayload audio = Launcher.gameObject.GetComponentInChildren<FireHandPayload>();
                if (audio != null)
                {
                    audio.TriggerEvent(null);
                }

                OnPrimingStarted.Invoke(this);
            }
        }

        public void Unprime()
        {
            // gets called by unprime module action
            if (state == PayloadState.Primed
                || state == PayloadState.ReleasedPrimed)
            {
                // Only Primed or ReleasedPrimed payloads are reset; Idle and Triggered ones are
                // left as they are.
                state = PayloadState.Idle;
                primedLaunchTime = -1f;

                Launcher = null;

                // A carried payload reports OnPrimingStopped, and a loose one reports OnUnprimed.
                if (IsBeingCarried)
                {
                    OnPrimingStopped.Invoke(this);
                }
                else
                {
                    OnUnprimed.Invoke(this);
                }
            }
        }

        public sealed override void StopInteraction()
        {
            // stopping an interaction with the payload is basically a noop
        }

        /// <summary>
        /// These empty callbacks fulfil IInRoomCallbacks; the class reacts to none of these room
        /// events.
        /// </summary>
        public void OnPlayerEnteredRoom(Player newPlayer)
        {
        }

        [PunRPC]
        public void NotifyStateChange(byte stateByte)
        {
            // ReleasedPrimed and Triggered set the ownership flag before the change is applied, so
            // OnOwnerChange can react if ownership moves later.
            if (stateByte != (byte)PayloadState.Idle && stateByte != (byte)PayloadState.Primed)
            {
                awaitingOwnershipChange = true;
            }

            ChangeState((PayloadState)stateByte);
        }

        public void ChangeState(PayloadState state)
        {
            switch (state)
            {
                case PayloadState.Idle:
                    Unprime();
                    break;
                case PayloadState.Primed:
                    // A Primed broadcast primes only clients that already hold a launcher; the
                    // others ignore it.
                    if(Launcher)
                        Prime(Launcher);
                    break;
                case PayloadState.ReleasedPrimed:
                    // Only a Primed payload moves to ReleasedPrimed here, and only that move
                    // raises OnPrimingStopped.
                    if (this.state == PayloadState.Primed)
                    {
                        this.state = PayloadState.ReleasedPrimed;
                        OnPrimingStopped.Invoke(this);
                    }
                    break;
                case PayloadState.Triggered:
                    // The local owner, with the flag set by NotifyStateChange, runs the owner
                    // path. Every other client clears the flag and runs the timed trigger effect.
                    if (awaitingOwnershipChange && photonView.Owner == PhotonNetwork.LocalPlayer)
                    {
                        awaitingOwnershipChange = false;

                        StartCoroutine(DelayedMasterOwnedTriggerEffect());
                    }
                    else
                    {
                        awaitingOwnershipChange = false;

                        delayedTriggerCoroutine =
                            StartCoroutine(DelayedTriggerEffectCoroutine());
                    }

                    break;
            }
        }

        public void OnPlayerLeftRoom(Player otherPlayer)
        {
        }

        public void OnRoomPropertiesUpdate(ExitGames.Client.Photon.Hashtable propertiesThatChanged)
        {
        }

        public void OnPlayerPropertiesUpdate(Player targetPlayer, ExitGames.Client.Photon.Hashtable changedProps)
        {
        }

        public void OnMasterClientSwitched(Player newMasterClient)
        {
        } 
    }
}
