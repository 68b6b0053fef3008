/*
 * Drives one engine of the void drive and finds the drive module in the scene. The charge events
 * it forwards to that module are filtered by EngineIndex: they start or stop the charging sound
 * and pop the lever out when the engine is fully charged. The model event bus sets the charging
 * flag for this engine, and while the flag is set, the master client shakes the player ship's
 * turrets each frame. If power goes off while every engine is charged, charging on the drive
 * stops.
 */
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Client.Ship.Views;
using SYSALIN.Game;
using SYSALIN.Object;
using SYSALIN.Ship.Modules;



using UnityEngine;
using UnityEngine.VFX;
using System;
using SYSALIN.Space;
using FMODUnity;

public partial class VoidDriveEnginePart : MonoBehaviour
{
    public const string SHAKE_ID_START = "ImpulseEngineStart";
    public const string SHAKE_ID_CHARGING = "ImpulseEngineCharging";
    public const string AUDIO_ID_CHARGING = "VoidEngine_Charged";

    [SerializeField]
    public Transform objectiveMarkerPosition;

    [SerializeField]
    public Diode leverDiode;

    [SerializeField]
    public Lever chargeLever;

    [SerializeField]
    public ParticleSystem thrustEffect;

    [SerializeField]
    public ParticleSystem particleSpark;

    [SerializeField]
    public float particleSparkChance;

    [SerializeField]
    public GameObject fullyChargedEffectGroup;

    [SerializeField]
    public float fullyChargedThreshold;

    [SerializeField]
    public Transform[] rotationComponents;

    [SerializeField]
    public Vector3 rotationAxis;

    [SerializeField]
    public float maxBaseSpeed;

    [SerializeField]
    public float speedUp;

    [SerializeField]
    public float speedDown;

    [SerializeField]
    public StudioEventEmitter onChargingStart;

    public readonly SYSALIN.Network.AutoUnsubscribeCollection listeners = new();

    public bool _isCharging;

    public float _currentSpeed;

    public float _lastCharge;

    public SYSALIN.Ship.Modules.VoidDriveModule _void;

    private Action<int> _handleImpulseDriveEngineStartChargeDelegate;
    private Action<int> _handleImpulseDriveEngineStopChargeDelegate;
    private Action<int> _handleImpulseDriveEngineChargedDelegate;
    public Lever ChargeLever => chargeLever;

    public int EngineIndex { get; set; }

    public bool IsCharging { get => _isCharging; set => _isCharging = value; }

    public bool IsCharged => _void.IsEngineCharged(EngineIndex);

    [SerializeField]
    public float shakeIntensityMultiplier;
    [SerializeField]
    public float maxAttenuation;

    public void Awake()
    {
        if (chargeLever != null)
        {
            chargeLever.Grabbable = false;
            chargeLever.Pullable = true;
        }
    }

    public void Start()
    {
        // Takes the first non-null VoidDriveModule; with none in the scene, the [0] index throws.
        _void = new System.Collections.Generic.List<VoidDriveModule>(FindObjectsOfType<VoidDriveModule>()).FindAll(module => module != null)[0];

        // The delegates are kept in fields so that OnDisable removes the same instances. Each one
        // checks the index because the drive module raises one event for all engines.
        _handleImpulseDriveEngineStartChargeDelegate = index => { if (index == EngineIndex) onChargingStart.Play(); };
        _handleImpulseDriveEngineStopChargeDelegate = index => { if (index == EngineIndex) onChargingStart.Stop(); };

        _handleImpulseDriveEngineChargedDelegate = index =>
        {
            if (index == EngineIndex && chargeLever != null)
            {
                chargeLever.PullStatus = PullStatus.Out;
            }
        };

        // Start runs after the first OnEnable, when _void was still null and nothing was attached,
        // so the first subscription happens here; later enables attach in OnEnable.
        OnEngineStartCharging += _handleImpulseDriveEngineStartChargeDelegate;
        OnEngineStopCharging += _handleImpulseDriveEngineStopChargeDelegate;
        OnEngineFullyCharged += _handleImpulseDriveEngineChargedDelegate;
    }

    /// <summary>
    /// These events forward to the drive module, so handlers are stored on _void and filtered by
    /// engine index in the handlers.
    /// </summary>
    public event Action<int> OnEngineStartCharging
    {
        add => _void.OnEngineStartCharging += value;
        remove => _void.OnEngineStartCharging -= value;
    }

    public event Action<int> OnEngineStopCharging
    {
        add => _void.OnEngineStopCharging += value;
        remove => _void.OnEngineStopCharging -= value;
    }

    public event Action<int> OnEngineFullyCharged
    {
        add => _void.OnEngineFullyCharged += value;
        remove => _void.OnEngineFullyCharged -= value;
    }

    public void OnEnable()
    {
        // Both subscriptions go into listeners and are cleared together in OnDisable; the
        // event-bus call is skipped when any link in its chain is null.
        ClientGame.Current?.ModelEventBus?.OnImpulseDriveEngineStateChanged?.Subscribe(OnImpulseDriveEngineStateChanged, listeners);
        listeners.Subscribe(GetComponentInParent<PowerInputComponent>()?.OnPowerStateChange, OnPowerStateChange);

        if (_void != null)
        {
            OnEngineStartCharging += _handleImpulseDriveEngineStartChargeDelegate;
            OnEngineStopCharging += _handleImpulseDriveEngineStopChargeDelegate;
            OnEngineFullyCharged += _handleImpulseDriveEngineChargedDelegate;
        }
    }

    public void OnDisable()
    {
        onChargingStart?.Stop();
        listeners.ClearSubscriptions();

        if (_void != null)
        {
            // Removes the exact delegate instances added in OnEnable or Start, keeping enable and
            // disable balanced.
            OnEngineStartCharging -= _handleImpulseDriveEngineStartChargeDelegate;
            OnEngineStopCharging -= _handleImpulseDriveEngineStopChargeDelegate;
            OnEngineFullyCharged -= _handleImpulseDriveEngineChargedDelegate;
        }
    }

    public void OnPowerStateChange(bool isOn)
    {
        // Stops charging only when power is lost and every engine is already charged; with two of
        // three engines charged it does nothing.
        if (!isOn && _void.AllEnginesCharged())
        {
            _void.StopCharging();
        }
    }

    public void OnImpulseDriveEngineStateChanged(VoidDriveModule driveModule, int engineIndex, bool isCharging)
    {
        if (engineIndex != EngineIndex)
            return;

        // Changes for other engines return early above, so this flag tracks only this engine.
        _isCharging = isCharging;
    }

    public void Update()
    {
        // Shaking runs only on the master client while this engine charges, and is skipped if
        // there is no player ship or it has no turret power module.
        if (_isCharging && Photon.Pun.PhotonNetwork.IsMasterClient)
        {
            SpaceShipManager.PlayerControlledShip?
                .GetComponentInChildren<SYSALIN.Ship.Modules.Weapons.SpacecraftTurrets.TurretPowerModule>()?
                .ShakeTurrets(shakeIntensityMultiplier, maxAttenuation);
        }
    }
}
