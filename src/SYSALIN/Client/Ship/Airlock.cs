/*
 * Drives one airlock on the client. In Start it registers with the AirlockController on the same
 * object, collects the doors and wires its button panels. Each frame it steers the pressure
 * particles, and every SAFETY_UPDATE_INTERVAL seconds it holds door safety on while air is moving.
 * StartPressurization runs a coroutine that blends the airlock's atmosphere toward a target over
 * fixed steps. The IsPressurizing and IsSafetyEnabled setters raise StateChanged, while LateUpdate
 * turns IsPressurizing edges into the started and ended UnityEvents.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Game;
using SYSALIN.Game.Player;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Network;
using SYSALIN.Ship.Hull;
using Gameplay.Atmosphere;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace SYSALIN.Client.Ship
{
    public partial class Airlock : MonoBehaviour
    {
        // Interval at which we check if it's safe to enable doors.
        public const float SAFETY_UPDATE_INTERVAL = 0.2f;
        public const float PRESSURE_SAFETY_THRESHOLD = 0.2f;

        /// <summary>
        /// Fraction of the blend added per second of fixed time. lerper gains fixedDeltaTime × 0.6
        /// per step, so a full blend takes about 1/0.6 ≈ 1.67 seconds, which is 84 steps at a 0.02
        /// fixed step.
        /// </summary>
        public const float PRESSURIZATION_SPEED = 0.6f;
        /// <summary>
        /// Multiplied by the blend progress when passed to TransferTemperature, so the amount grows
        /// from near 0 to 150 as the blend ends.
        /// </summary>
        public const float TEMPERATURE_TRANSFER_SPEED = 150;

        /// <summary>
        /// Raised on every write through IsPressurizing or IsSafetyEnabled, even when the value is
        /// unchanged. Writes to the backing fields alone do not raise it.
        /// </summary>
        public event Action StateChanged;

        [SerializeField] public AirlockButtonPanel[] buttonPanels;

        [SerializeField] public UnityEvent pressurizationStarted;
        [SerializeField] public UnityEvent pressurizationEnded;
        
        [Header("Particle effects")]
        [SerializeField] public GameObject pressurizeParticleGroup;
        [SerializeField] public GameObject depressurizeParticleGroup;
        public ParticleSystem[] pressurizeParticles;
        public ParticleSystem[] depressurizeParticles;
        /// <summary>
        /// Holds the value of isPressurizing seen by the last LateUpdate. Comparing the pair lets
        /// the started and ended events fire once per change instead of every frame.
        /// </summary>
        public bool wasPressurizing;
        public bool isPressurizing;
        public bool isSafetyEnabled;

        [SerializeField] public AnimationCurve particleCurve;
        [Header("Scene References")]
        // Direct references to inner and outer doors instead of going through ship hull so change tracking works properly.
        [SerializeField] public List<AirlockDoor> airlockDoors;
        [SerializeField] public SphereCollider outerAirlockArea;
        [SerializeField] public RoomPoint airlockAtmospherePoint;
        [SerializeField] public RoomPoint shipAtmospherePoint;

        public AirlockController airlockController;

        // Timestamp of next allowed door safety check.
        public float nextUpdateTime;

        public bool IsPressurizing
        {
            get => isPressurizing;
            set
            {
                isPressurizing = value;
                StateChanged?.Invoke();
            }
        }

        public bool IsSafetyEnabled
        {
            get => isSafetyEnabled;
            set
            {
                isSafetyEnabled = value;
                StateChanged?.Invoke();
            }
        }


        public AirlockPressurizationType PreviousPressurizationType { get; set; }

        // Gets a value between 0 and 1 depending on the current pressure.
        public float Pressure => airlockAtmospherePoint.Atmosphere.pressure / Gameplay.Atmosphere.Atmosphere.MAX_PRESSURE;

        // Accessor for airlock Room Point
        public RoomPoint ShipAtmospherePoint => shipAtmospherePoint;


        /// <summary>
        /// Runs before Start, so each AC_InteractableSource on the airlock's active children begins
        /// with availableInteractables set to 1.
        /// </summary>
        public void Awake()
        {
            // default all players to moving towards exit airlock doors
            foreach (var source in GetComponentsInChildren<AC_InteractableSource>()) source.availableInteractables = 1;
        }

        /// <summary>
        /// The airlock joins its controller and wires its doors and button panels.
        /// </summary>
        public void Start()
        {
            // A controller assigned in the inspector is kept; otherwise one on the same object is
            // used. With neither, registration and door collection are skipped, but the panels
            // still initialize.
            if (airlockController == null)
                airlockController = GetComponent<AirlockController>();
            if (airlockController != null)
            {
                airlockController.RegisterAirlock(this);
                InitializeDoors();
            }
            if (buttonPanels != null)
                InitializeButtonPanels();
        }

        public void Update()
        {

            // Particles update every frame, and only the safety check below is throttled.
            // nextUpdateTime starts at 0, so the first Update already runs the check.
            UpdatePressureParticles(pressurizeParticles);
            UpdatePressureParticles(depressurizeParticles);
            // Wait for our turn to check for safety of the doors.

            if (Time.time < nextUpdateTime) return;

            nextUpdateTime = Time.time + SAFETY_UPDATE_INTERVAL;
            UpdateDoorSafety();
            UpdateLocationAutoRecover();
        }
        
        public void LateUpdate()
        {
            // Reads the field, so the events fire only on a frame whose value differs from the
            // previous LateUpdate. A run that starts and ends between two LateUpdates fires
            // neither event.
            if (isPressurizing && !wasPressurizing)
            {
                // start pressurerizing
                pressurizationStarted?.Invoke();
                wasPressurizing = true;
            }
            else if (!isPressurizing && wasPressurizing)
            {
                // start de-pressurerizing
                wasPressurizing = false;
                pressurizationEnded?.Invoke();
            }            
        }

        public void InitializeButtonPanels()
        {
            foreach (var buttonPanel in buttonPanels) buttonPanel.Initialize(this);
        }

        public void InitializeDoors()
        {
            if (airlockController == null)
                airlockController = GetComponent<AirlockController>();
            if (airlockDoors == null)
                airlockDoors = new List<AirlockDoor>();
            // A list that already holds two doors, for example from the inspector, is left as it
            // is. Otherwise the controller's door values are appended, skipping ones already
            // present, so repeat calls add no duplicates. This needs a controller, because the
            // loop reads its AirlockDoors.
            if (airlockDoors.Count == 2)
                return;
            foreach (var tKVP in airlockController.AirlockDoors)
            {
                if(!airlockDoors.Contains(tKVP.Value))
                    airlockDoors.Add(tKVP.Value);
            }
        }

        public void UpdatePressurization()
        {
            if(airlockController == null) airlockController = GetComponent<AirlockController>();
            
            // Outside a running pressurization of a real type, the local atmosphere is left alone
            // and evolves on its own.
            if(airlockController.IsPressurizing
               && airlockController.CurrentPressurizationType != AirlockPressurizationType.None)
            {
                // set from controller so late join players are synced
                airlockAtmospherePoint.Atmosphere.pressure = airlockController.SyncPressure;
                airlockAtmospherePoint.Atmosphere.temperature = airlockController.SyncTemperature;
            }
        }

        public void UpdatePressureParticles(ParticleSystem[] particles)
        {
            if (particles == null) return;

            foreach (var particle in particles)
            {
                var emission = particle.emission;
                emission.enabled = IsPressurizing;
                
                var shape = particle.shape;
                var position = shape.position;
                // The emitter shape's z position follows particleCurve at the current pressure
                // fraction; for example, half pressure places it at particleCurve.Evaluate(0.5).
                // Emission is on only while IsPressurizing.
                position.z = particleCurve.Evaluate(Pressure);
                shape.position = position;                
            }
        }

        public bool IsPlayerInOuterArea(SYSALIN.Game.Player.Player player)
        {
            return player != null && outerAirlockArea.Contains(player.AnchorPoint.position);
        }

        /// <summary>
        /// This client's player while it stands in the airlock's outer area; null otherwise.
        /// </summary>
        public SYSALIN.Game.Player.Player PlayerInside
        {
            get
            {
                var player = NetworkWorld.GetLocalPlayer;
                // outerAirlockArea is null-checked before IsPlayerInOuterArea reads it. A missing
                // local player or area gives null.
                return player != null && outerAirlockArea != null && IsPlayerInOuterArea(player) ? player : null;
            }
        }

        public void SetDoorOpen(AirlockDoorType type, bool open)
        {
            if (airlockDoors == null) return;
            // Only the first door of the given type is changed. If there is no such door, nothing
            // happens.
            var airlockDoor = airlockDoors.Find(e => e.airlockDoorType == type);
            if (airlockDoor != null)
                airlockDoor.IsOpen = open;
        }

        public void SetDoorSafety(bool safetyOn)
        {
            if (airlockDoors == null) return;
            
            foreach (var door in airlockDoors)
                door.IsSafetyOn = safetyOn;
            // Set after the doors so that StateChanged fires once, when every door already carries
            // the new safety.
            IsSafetyEnabled = safetyOn;
        }

        public void StartPressurization(AirlockPressurizationType type)
        {
            // Each call starts its own coroutine, and nothing here stops a second run from
            // overlapping one already in progress.
            StartCoroutine(DoPressurization(type));
        }

        public IEnumerator DoPressurization(AirlockPressurizationType type)
        {
            // The new type is recorded before the blend, so the next call sees this one as its
            // previous type even while this run is still going.
            var previousType = PreviousPressurizationType;
            PreviousPressurizationType = type;

            IsPressurizing = true;

            // After a MedicalLevel run, the source becomes the airlock's own atmosphere. A
            // ShipAtmosphere or MedicalLevel target is then a copy of the airlock's current
            // values, so pressure and temperature stay where they were.
            var atmosphere = shipAtmospherePoint.Atmosphere;
            var airlockAtmosphere = airlockAtmospherePoint.Atmosphere;

            // A type other than the three handled below keeps this default as its target.
            var targetAtmosphere = default(AtmosphereValues);
            var previousAtmosphere = default(AtmosphereValues);

            // Pressurizing from medical level goes to airlock directly.
            if (previousType == AirlockPressurizationType.MedicalLevel)
                atmosphere = airlockAtmosphere;

            // Choose atmosphere we want to pressurize the airlock to.
            if (type == AirlockPressurizationType.ShipAtmosphere ||
                type == AirlockPressurizationType.MedicalLevel)
                targetAtmosphere = new AtmosphereValues(atmosphere);

            // Exterior means vacuum: pressure 0 at space temperature.
            if (type == AirlockPressurizationType.ExteriorAtmosphere)
                targetAtmosphere = new AtmosphereValues(0f, Gameplay.Atmosphere.Atmosphere.SPACE_TEMPERATURE,
                    AtmosphereComposition.ZeroTwo);


            // Remember atmosphere of the airlock before starting to change it.
            previousAtmosphere = new AtmosphereValues(airlockAtmosphere);

            // Start transfer process.
            float lerper = 0f;

            // previousAtmosphere is a snapshot, so pressure and temperature move linearly from
            // their start values to the target. Composition, by contrast, is blended from its
            // value at each step, not from the snapshot.
            while (lerper < 1f)
            {
                // Clamp01 makes the last step land exactly on 1, which ends the loop and sets
                // pressure and temperature to the target.
                lerper = Mathf.Clamp01(lerper + Time.fixedDeltaTime * PRESSURIZATION_SPEED);

                airlockAtmospherePoint.Atmosphere.pressure = Mathf.Lerp(previousAtmosphere.Pressure,
                    targetAtmosphere.Pressure,
                    lerper);
                airlockAtmospherePoint.Atmosphere.temperature = Mathf.Lerp(previousAtmosphere.Temperature,
                    targetAtmosphere.Temperature, lerper);

                // We still want to mix in the players atmosphere so that the player doesn't feel like they suffocated during the pressurization.
                airlockAtmospherePoint.Atmosphere.composition = AtmosphereComposition.LerpToAimTarget(
                    airlockAtmospherePoint.Atmosphere.composition,
                    targetAtmosphere.Composition,
                    lerper);

                // Transfer temperature from/to airlock respectively.
                if (type == AirlockPressurizationType.ShipAtmosphere ||
                    type == AirlockPressurizationType.MedicalLevel)
                {
                    // This moves heat between the source atmosphere and the airlock on top of the
                    // temperature lerp above, with an amount scaled by lerper.
                    atmosphere.TransferTemperature(airlockAtmosphere, TEMPERATURE_TRANSFER_SPEED * lerper,
                        Time.fixedDeltaTime);
                }

                // Waits one physics step per pass, which matches the fixedDeltaTime used for the
                // increment.
                yield return new WaitForFixedUpdate();
            }

            // Stop pressurization process.
            IsPressurizing = false;
        }

        public void UpdateLocationAutoRecover()
        {
        }

        /// <summary>
        /// A null list counts as not closed, while an empty list counts as all closed.
        /// </summary>
        public bool AreAllDoorsClosed()
        {
            if (airlockDoors == null) return false;

            foreach (var airlockDoor in airlockDoors)
                if (airlockDoor.IsOpen)
                    return false;

            return true;
        }

        /// <summary>
        /// True if any exterior door in the list is open. A null list gives false.
        /// </summary>
        public bool IsExteriorDoorOpen()
        {
            if (airlockDoors == null) return false;

            foreach (var airlockDoor in airlockDoors)
                if (airlockDoor.airlockDoorType == AirlockDoorType.Exterior && airlockDoor.IsOpen)
                    return true;

            return false;
        }

        // Checks if we should change the safety of the doors automatically.
        public void UpdateDoorSafety()
        {
            if (airlockDoors == null) return;

            // While the pressure changes the doors are held shut; after it the panel's lock
            // switch decides again.
            bool safetyOn = IsSafetyEnabled || IsPressurizing;
            // Doors are written only when their safety differs, so the door setters are not hit
            // every interval. Example: with the lock switch off and a run in progress, safety is
            // on; once the run ends, the next check within 0.2 s turns it off again. This never
            // changes IsSafetyEnabled.
            foreach (var door in airlockDoors)
            {
                if (door.IsSafetyOn != safetyOn)
                    door.IsSafetyOn = safetyOn;
            }
        }
    }
}
