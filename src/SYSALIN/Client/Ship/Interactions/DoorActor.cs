/*
 * Client-side controller for one door. Start finds the AbstractDoor in its parents, listens for
 * its state changes to swap clicker prompts and fire UnityEvents, and turns clicks into open
 * requests. For a door that is already open or opening, a click instead asks the partner actor for
 * a deferred close. Only the master client changes the door's state, but every client records
 * _targetDoorState. While enabled, it registers two atmosphere points with the hull world space,
 * and each LateUpdate maps their pressure difference to an audio parameter. Every subscription is
 * recorded in unsubscribeCollection and released in OnDestroy.
 */
using Client.Player.Interactions;
using SYSALIN.Ship.Hull;
using Gameplay.Atmosphere;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using SYSALIN.Client.Audio;
using SYSALIN.Network;
using Opsive.UltimateCharacterController.Traits;
using SYSALIN.UI;

namespace SYSALIN.Client.Ship.Interactions
{
    public class DoorActor : MonoBehaviour
    {
        /// <summary>
        /// What this actor last asked for, recorded by OpenDoor and CloseDoor whether or not this
        /// client is master.
        /// </summary>
        public enum TargetState
        {
            Open,
            Closed
        }

        public AbstractDoor Door { get; set; }

        public TargetState TargetDoorState
        {
            get => _targetDoorState;
            set => _targetDoorState = value;
        }

        [Header("Air flow")]
        [SerializeField] public ParameterAudioEmitter airFlowAudioEmitter;
        [SerializeField] public float airFlowAudioModifier = 0.01f;
        [SerializeField] public ParticleSystem airFlowParticles;
        [SerializeField] public float airFlowParticlesEmissionModifier = 5.0f;
        [SerializeField] public float airFlowParticlesSpeedModifier = 5.0f;
        [SerializeField] public float pressureThreshold = 1.0f;
        [SerializeField] public float pressureDiffSmoothness = 0.8f;

        [Header("Interactions")]
        [SerializeField] public List<ClickerInteractable> clickers;
        [SerializeField] public InteractionInfo toOpenInteractionInfo;
        [SerializeField] public InteractionInfo toCloseInteractionInfo;
        [SerializeField] public InteractionInfo isLockedInteractionInfo;

        [Header("Events")]
        [SerializeField] public UnityEvent onDoorStartOpen;
        [SerializeField] public UnityEvent onDoorStartClosed;
        [FormerlySerializedAs("OnDoorClosing")] [SerializeField] public UnityEvent onDoorClosing;
        [FormerlySerializedAs("OnDoorOpening")] [SerializeField] public UnityEvent onDoorOpening;

        /// <summary>
        /// Absolute pressure difference from the last frame where at least one point reached
        /// pressureThreshold; it keeps its old value otherwise.
        /// </summary>
        public float _lastFramePressureDiff;

        public TargetState _targetDoorState = TargetState.Closed;

        /// <summary>
        /// The two points whose pressures are compared; OnEnable adds them to the hull world space,
        /// so both must be set before the component is enabled.
        /// </summary>
        public AtmospherePoint _atmospherePointA;
        public AtmospherePoint _atmospherePointB;

        /// <summary>
        /// Holds one undo action per subscription made in Start or through SubscribeOnce; all of
        /// them run in OnDestroy.
        /// </summary>
        public readonly AutoUnsubscribeCollection unsubscribeCollection = new();

        public virtual void LateUpdate()
        {
            // Runs before the threshold check, so the sound tracks even small differences.
            // Pressures 101 and 1 with the default modifier 0.01 give a parameter of 1.0.
            airFlowAudioEmitter.Param = (Mathf.Abs(_atmospherePointA.Pressure - _atmospherePointB.Pressure) * airFlowAudioModifier);

            // With the default threshold of 1.0, pressures of 0.5 and 0.8 skip the update.
            if (_atmospherePointA.Pressure < pressureThreshold && _atmospherePointB.Pressure < pressureThreshold)
            {
                return;
            }

            float pressureDiffSinceLastFrame = Mathf.Abs(_atmospherePointA.Pressure - _atmospherePointB.Pressure);

            _lastFramePressureDiff = pressureDiffSinceLastFrame;
        }

        /// <summary>
        /// Finds the door it drives and hears its state changes and its clickers.
        /// </summary>
        public virtual void Start()
        {
            // Door can be set from outside before Start; otherwise this object and its parents are
            // searched.
            if (Door == null)
                Door = GetComponentInParent<AbstractDoor>();
            if (Door != null)
            {
                // A local copy is captured so the unsubscribe lambda targets this door even if
                // Door is replaced later.
                var door = Door;
                door.DoorStateChanged += OnDoorStateChanged;
                unsubscribeCollection.Add(() => door.DoorStateChanged -= OnDoorStateChanged);
            }

            if (clickers == null) return;
            foreach (var clicker in clickers)
            {
                clicker.OnClicked += OnClickedDoor;
                // Each iteration captures its own clicker, so each lambda removes the handler from
                // the right clicker.
                unsubscribeCollection.Add(() => clicker.OnClicked -= OnClickedDoor);
            }
        }

        public void OnDoorStateChanged()
        {
            // Prompts are refreshed first, so the clickers show the right text before the
            // listeners of the events below run.
            UpdateClickerInteractionInfo();

            //play client audio
            if (Door.IsOpen)
            {
                onDoorStartOpen.Invoke();
            }
            else if (Door.IsClosed)
            {
                onDoorStartClosed.Invoke();
            }

            // Checked separately from the open/closed branch above, so one change can raise both
            // kinds of event.
            if (Door.IsMoving)
            {
                if (Door.IsOpening)
                {
                    onDoorOpening.Invoke();
                }
                else
                {
                    onDoorClosing.Invoke();
                }
            }
        }

        public void OnEnable()
        {
            // The points take part in the world simulation only while this component is enabled;
            // OnDisable removes the same two.
            HullManager.Instance.WorldSpace.AddAtmospherePoint(_atmospherePointA);
            HullManager.Instance.WorldSpace.AddAtmospherePoint(_atmospherePointB);
        }

        public void OnDisable()
        {
            HullManager.Instance.WorldSpace.RemoveAtmospherePoint(_atmospherePointA);
            HullManager.Instance.WorldSpace.RemoveAtmospherePoint(_atmospherePointB);
        }

        public void OnDestroy()
        {
            unsubscribeCollection.UnsubscribeAll();
        }

        /// <summary>
        /// Places a new object 3 units behind the door along -forward, marks it as a satellite with
        /// 0.01 moles, and gives it a sphere collider with the radius of point A's collider. Point
        /// A therefore needs a SphereCollider.
        /// </summary>
        public AtmospherePoint CreateSatelliteAtmoPoint()
        {
            GameObject satellitePointGo = new("AtmospherePoint_satellite");
            satellitePointGo.transform.position = transform.position + (-transform.forward * 3f);

            AtmospherePoint atmoPoint = satellitePointGo.AddComponent<AtmospherePoint>();
            atmoPoint.IsSatellite = true;
            atmoPoint.SetMoles(0.01f);

            SphereCollider collider = atmoPoint.gameObject.AddComponent<SphereCollider>();
            collider.radius = _atmospherePointA.GetComponent<SphereCollider>().radius;

            return atmoPoint;
        }

        public void UpdateClickerInteractionInfo()
        {
            // The open prompt is the fallback. A closing door also shows it, because a click
            // during closing takes the OpenDoor branch of OnClickedDoor.
            var newInfo = toOpenInteractionInfo;

            if (Door.IsClosed || Door.IsClosing)
            {
                newInfo = toOpenInteractionInfo;
            }
            else if (Door.IsOpen || Door.IsOpening)
            {
                newInfo = toCloseInteractionInfo;
            }

            foreach (var actor in clickers)
            {
                actor.interactionInfo = newInfo;
            }
        }

        public void CloseDoor()
        {
            // Other clients only record the target state.
            if (CachedNetworking.IsMasterClient)
                Door?.ChangeState(OpenState.CLOSED, isInit: true);

            _targetDoorState = TargetState.Closed;
        }

        public void CloseIfThisDoor(AbstractDoor doorThatClosed)
        {
            // Waits for the next global OnClosedState event, then closes only if this actor's Door
            // is the door passed in. The handler is tied to unsubscribeCollection, so it is
            // dropped on destroy.
            PAL.GlobalEvents.SubscribeOnce<AbstractDoor.OnClosedState>(
                this, unsubscribeCollection, (sender, args) => {
                    if (Door == doorThatClosed)
                    {
                        CloseDoor();
                    }
                }
            );
        }

        /// <summary>
        /// A closed door opens; an opening or open door is not closed directly, the partner actor
        /// is asked to close it once its own door has closed.
        /// </summary>
        public void OnClickedDoor()
        {
            if (Door.IsOpening || Door.IsOpen)
            {
                //Cant close active door, instead close partner door and close this one when the partner is closed
                Door.partnerDoorActor.CloseIfThisDoor(Door);
            } else {
                // Reached for closed and closing doors.
                OpenDoor();
            }
        }

        public void OpenDoor()
        {
            if (CachedNetworking.IsMasterClient)
                Door?.ChangeState(OpenState.OPEN, isInit: false);

            _targetDoorState = TargetState.Open;
        }

        public void OpenIfThisDoor(AbstractDoor doorThatOpened)
        {
            // Waits on OnClosedState, the same event CloseIfThisDoor uses, and opens only if Door
            // matches the door passed in.
            PAL.GlobalEvents.SubscribeOnce<AbstractDoor.OnClosedState>(
                this, unsubscribeCollection, (sender, args) => {
                    if (Door == doorThatOpened)
                    {
                        OpenDoor();
                    }
                }
            );
        }
    }
}
