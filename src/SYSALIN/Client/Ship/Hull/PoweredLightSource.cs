/*
 * Drives a set of Unity lights and emissive renderers from a light-source setting, scaling each
 * captured original color every frame by the room's alarm cycle plus a global multiplier.
 * LocationLightState holds per-room state shared through a controller: the room, its registered
 * receivers, an alarm cycle value and flash timers. PoweredLightSource captures original colors in
 * Awake. In Start it attaches to an optional PowerDrain on the same object and looks up its room
 * controller through Initialize, subscribing to the room's controller-initialized event when none
 * exists yet. Update then recolors every frame, while light events and style changes reset the
 * transition timer.
 */
using Code.Utilities;
using Gameplay.Atmosphere;
using Gameplay.Power;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using VFX;
using VFX.Lights;

namespace SYSALIN.Client.Ship.Hull
{
    public partial class LocationLightState
    {
        /// <summary>
        /// Read by PoweredLightSource.Update through the controller's LocationState and added to
        /// both color multipliers; 0 adds nothing.
        /// </summary>
        public float AlarmCycle { get; set; } = 0f;
        public LightEvent? lastLightEvent = null;

        /// <summary>
        /// Holds a single slot, so the warning state reduces to whether FlashTimer[0] is above
        /// zero.
        /// </summary>
        public float[] FlashTimer { get; } = new float[1];

        public bool IsWarningSignalActive => AnyWarningSignals();

        private readonly Room _room;

        public Room Room => _room;

        /// <summary>
        /// A HashSet, so registering the same receiver twice keeps one entry.
        /// </summary>
        private readonly ISet<ILightSourceReceiver> _lightSources;
        public ISet<ILightSourceReceiver> LightSources => _lightSources;

        public LocationLightState(Room room)
        {
            _room = room;
            _lightSources = new HashSet<ILightSourceReceiver>();
        }

        /// <summary>
        /// Only strictly positive timers count; a timer of zero or below means no warning.
        /// </summary>
        public bool AnyWarningSignals()
        {
            for (int i = 0; i < FlashTimer.Length; i++)
            {
                if (FlashTimer[i] > 0f)
                {
                    return true;
                }
            }

            return false;
        }
    }

    public partial class PoweredLightSource : MonoBehaviour, ILightSourceReceiver
    {
        [Header("Light sources")]
        [Tooltip("Light sources to be controlled by this component")]
        [SerializeField] public Light[] lights;

        [Header("Material sources")]
        [Tooltip("Render sources to be controlled by this component - Requires special material property")]
        [SerializeField] public Renderer[] renders;

        [SerializeField] public bool ignoreBlackEmission;

        [Header("Light control settings")]
        [SerializeField, FormerlySerializedAs("setting")] public LightSourceSetting Setting;

        /// <summary>
        /// Holds the room subscription made in Initialize; OnDestroy releases everything in it.
        /// </summary>
        public readonly SYSALIN.Network.AutoUnsubscribeCollection listeners = new();

        /// <summary>
        /// Stays null when there are no lights; slots whose light is null are left unset.
        /// </summary>
        public LightSourceData[] lightData;
        public List<RendererSourceData> materialData = new List<RendererSourceData>();

        public bool useLights;
        public LightFlickerEffect currentStyle = LightFlickerEffect.Stable;
        public LightEvent lastEvent = LightEvent.None;
        public ILightSourceController lightSourceController;

        public float transitionDuration = 0.5f;
        /// <summary>
        /// Reset to 0 by OnLightEvent and SetStyle, and seeded from the stable setting's
        /// timerOffset in Initialize.
        /// </summary>
        public float transitionTimer = 0f;

        public bool useMaterials;

        public bool _isInitialized = false;

        public RoomPoint _roomPoint;
        public Room _room;

        private PowerDrain _powerDrain;
        public PowerDrain ConnectedPowerDrain { get => _powerDrain; set => _powerDrain = value; }


        /// <summary>
        /// Setting.Initialize runs first because InitializeMaterials reads the setting's color
        /// arrays. The flags are set before the two init calls so that InitializeMaterials can
        /// still turn useMaterials off.
        /// </summary>
        public virtual void Awake()
        {
            // Initialize the light control settings from the settings template
            Setting.Initialize();

            useLights = lights.Length > 0;
            useMaterials = renders.Length > 0;

            InitializeMaterials();
            InitializeLights();
        }

        public void Start()
        {
            // GetComponent can return null; in that case no power-state listener is attached and
            // the lights follow only Update.
            ConnectedPowerDrain = GetComponent<PowerDrain>();
            if (ConnectedPowerDrain != null)
            {
                //Subscribe to Power On/Off event
                ConnectedPowerDrain.onIsOnStateChanged.AddListener(OnPowerDrainStateChange);
            }

            // Runs in Start rather than Awake, so every object in the scene has already run Awake
            // when the controller lookup happens.
            Initialize();
        }

        public void OnDestroy()
        {
            if (ConnectedPowerDrain != null)
            {
                // Removes the listener only from the drain held now; a drain swapped earlier
                // through SetPowerDrain was detached there.
                ConnectedPowerDrain.onIsOnStateChanged.RemoveListener(OnPowerDrainStateChange);
            }

            listeners.UnsubscribeAll();
        }

        public void Initialize()
        {
            // A RoomPoint is created and connected only when InitializeLights captured light data.
            if (lightData != null && lightData.Length > 0)
            {
                _roomPoint = new RoomPoint(Room.NoRoom, this, transform);
                _roomPoint.Connect();
            }

            // If we own the room already fetch the controller
            GetAndRegisterController();

            // If we don't have a controller we need to listen for it to appear as our room is assigned to a larger room that might already have it
            if (lightSourceController == null)
            {
                // Subscribes only when the lookup found no controller, so a controller that
                // appears later can still be picked up.
                listeners.Subscribe(Room.onControllerInitialized, OnControllerInitialized);
            }

            transitionTimer = Setting.stable.timerOffset;
        }

        public void Update()
        {
            // A missing controller or location state gives an alarm cycle of 0. Example: an alarm
            // cycle of 0.5 with a light multiplier of 1 gives amount 1.5, and with a
            // globalLightIntensity of 2 each light shows its original color times 3.
            float alarmCycle = lightSourceController == null || lightSourceController.LocationState == null ? 0 : lightSourceController.LocationState.AlarmCycle;
            UpdateColorOfLights(alarmCycle + Setting.globalLightMultiplier);
            UpdateColorOfMaterials(alarmCycle + Setting.globalRenderMultiplier);
        }

        public void OnLightEvent(LightEvent lightEvent)
        {
            transitionTimer = 0;
            lastEvent = lightEvent;

            // The timer is reset before the style is applied, so the new style starts from the
            // beginning.
            ApplyLightEvent(lightEvent);
        }

        public void SetPowerDrain(PowerDrain drain)
        {
            // Disconnects from the current drain
            if (ConnectedPowerDrain)
            {
                ConnectedPowerDrain.onIsOnStateChanged.RemoveListener(OnPowerDrainStateChange);
            }

            ConnectedPowerDrain = drain;

            if (ConnectedPowerDrain)
            {
                ConnectedPowerDrain.onIsOnStateChanged.AddListener(OnPowerDrainStateChange);
                // Applies the drain's current state at once, so the lights match it without
                // waiting for the next change event.
                OnPowerDrainStateChange(ConnectedPowerDrain.IsOn.Value);
            }
        }
        // Called on materials separately to check the setting and flags, allows childs to modify.
        public virtual void InitializeMaterials()
        {
            // Materials are only driven when the setting defines at least one off color or style
            // color; otherwise useMaterials is cleared and UpdateColorOfMaterials does nothing.
            if (Setting.lightColorsOff.Length > 0 || Setting.lightStyleColors.Length > 0)
            {
                for (int i = 0; i < renders.Length; i++)
                {
                    // Each renderer gets its own property block. Null renderers are skipped, so
                    // materialData can be shorter than renders.
                    MaterialPropertyBlock materialPropertyBlock = new MaterialPropertyBlock();
                    Renderer render = renders[i];
                    if (render == null) continue;
                    render.GetPropertyBlock(materialPropertyBlock);

                    materialData.Add(new RendererSourceData(render, materialPropertyBlock));
                }
            }
            else
            {
                useMaterials = false;
            }
        }

        public void UpdateColorOfLights(float amount)
        {
            if (useLights)
            {
                // lightData has the same length as lights whenever useLights is true; null light
                // slots are skipped through the lights[i] check.
                for (int i = 0; i < lightData.Length; i++)
                {
                    var source = lights[i];
                    if (source == null) continue;
                    LightSourceData data = lightData[i];

                    Color color = data.OriginalLightColor * amount * Setting.globalLightIntensity;
                    source.color = color;
                }
            }
        }

        public void UpdateColorOfMaterials(float amount)
        {
            if (useMaterials)
            {
                for (int i = 0; i < materialData.Count; i++)
                {
                    RendererSourceData data = materialData[i];

                    // Scales the renderer data's Off color. The current block for emissionMaterial
                    // is read back before _EmissiveColor is overwritten, so other properties in
                    // the block are kept.
                    Color color = data.Off * amount * Setting.globalEmissionIntensity;
                    if (data.RenderSource == null)
                    {
                        continue;
                    }

                    data.RenderSource.GetPropertyBlock(data.MaterialPropertyBlock, Setting.emissionMaterial);
                    data.MaterialPropertyBlock.SetColor("_EmissiveColor", color);
                    data.RenderSource.SetPropertyBlock(data.MaterialPropertyBlock, Setting.emissionMaterial);
                }
            }
        }

        public void GetAndRegisterController()
        {
            // Asks Room for the controller related to _room and registers this receiver with it
            // when one is found.
            lightSourceController = Room.GetRelatedController(_room);

            if (lightSourceController != null)
            {
                lightSourceController.RegisterLightSource(this);
            }
        }

        public void InitializeLights()
        {
            if (lights == null || lights.Length <= 0)
                return;

            lightData = new LightSourceData[lights.Length];
            for (int i = 0; i < lights.Length; i++)
            {
                Light source = lights[i];
                if (source == null)
                    continue;

                LightSourceData data = new LightSourceData(source);
                lightData[i] = data;
            }
        }

        public void OnPowerDrainStateChange(bool isOn)
        {
            // Power on sets both channels to their captured colors at amount 1. Power off does not
            // recolor here; it hands this receiver to the ambient color controller's list instead.
            if (isOn == true)
            {
                UpdateColorOfLights(1f);
                UpdateColorOfMaterials(1f);
            }
            else
            {
                SYSALIN.Client.Ship.Lights.LightReferences.GetLightReferences().ColorControllerAmbient.AddLightToList(this as ILightSourceReceiver);

            }
        }

        public void SetStyle(LightFlickerEffect e)
        {
            currentStyle = e;
            transitionTimer = 0;
        }

        public void ApplyLightEvent(LightEvent lightEvent)
        {
            // The setting maps the event and the current style to a flicker effect. None leaves
            // the current look unchanged; any other effect is applied, flagged true for every
            // event except LightEvent.None.
            LightFlickerEffect e = Setting.GetLightStyle(lightEvent, currentStyle);

            if (e == LightFlickerEffect.None) return;

            ApplyFlickerStyle(e, lightEvent != LightEvent.None);
        }
    }
}
