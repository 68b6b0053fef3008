/*
 * Fades an HDRP volume and animates a local volumetric fog during the local player's void jump
 * transitions. Each state change clears the per-frame listeners. For a jumping or exiting
 * transition, it then sets the fade duration and timer, registers a per-frame step that drives the
 * fog from the ship's void jump timer, and hooks the ship's jump event to reset the timer. Update
 * turns the timer into the volume weight.
 */
using SYSALIN;
using SYSALIN.Game.Player;
using SYSALIN.Network;
using SYSALIN.Space;
using Gameplay.Ship.VoidJump;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.HighDefinition;
using UnityEngine.VFX;
using static Unity.Mathematics.math;

public partial class TransitionOrbitLightAndVolumeEffects : MonoBehaviour
{
    [SerializeField]
    public float fadeInDuration = 1.0f;

    [SerializeField]
    public float fadeOutDuration = 2.0f;

    [Header("HDRP Volume (Optional)")]
    [SerializeField]
    public Volume volume;

    [Header("Density Volume (Optional)")]
    [SerializeField]
    public LocalVolumetricFog densityVolume;
    public PlanetLightProvider _lightProvider;
    public readonly AutoUnsubscribeCollection _listeners = new();

    public bool _isVolumeFadingIn;
    public float _originalVolumeWeight;
    public float _originalSunLight;
    public float _originalBackLight;
    public float _timer;
    public float _currentFadeDuration;

    public bool _useHDRPVolume;

    public bool _useDensityVolume;

    public void Start()
    {
        // Headless builds disable the component and never fetch the light provider.
        if (GameDef.IsHeadless)
        {
            enabled = false;
            return;
        }

        _lightProvider = PlanetLightProvider.Shared;
    }

    public void OnDestroy()
    {
        PlayerControlledShip.OnVoidJumpStateChanged -= OnPlayerShipVoidJumpStateChanged;
        _listeners.UnsubscribeAll();
    }

    public void OnEnable()
    {
        _listeners.Clear();
        PlayerControlledShip.OnVoidJumpStateChanged += OnPlayerShipVoidJumpStateChanged;
        // Runs the handler once with the current state as both current and previous, so enabling
        // during a transition picks it up at once.
        OnPlayerShipVoidJumpStateChanged(LocalPlayer.Ship, LocalPlayer.Ship.CurrentVoidJumpState, LocalPlayer.Ship.CurrentVoidJumpState);
    }

    public void OnPlayerShipVoidJumpStateChanged(PlayerControlledShip playerShip,
        VoidJumpState voidJumpState,
        VoidJumpState previousState)
    {
        _listeners.Clear();
        if (voidJumpState.IsTransition())
        {
            // Each volume is used only if it is assigned and active at the moment the transition
            // starts.
            _useHDRPVolume = volume != null && volume.isActiveAndEnabled;
            _useDensityVolume = densityVolume != null && densityVolume.isActiveAndEnabled;
            if (_useHDRPVolume)
            {
                _originalVolumeWeight = volume.weight;
            }

            System.Action<float> onStep = null;
            if (_useDensityVolume)
            {
                if (!_useHDRPVolume)
                    _originalVolumeWeight = 2;
                onStep = t =>
                {
                    if (densityVolume.gameObject.isStatic)
                        densityVolume.gameObject.isStatic = false;
                    densityVolume.parameters.textureScrollingSpeed =
                        lerp(Vector3.zero, new Vector3(6.9f, -6.9f, 6.9f), t);
                    densityVolume.parameters.textureTiling =
                        lerp(Vector3.zero, new Vector3(0.009f, 0.009f, 0.009f), t);
                    // After a hyper state, the two assignments above are overwritten, so the fog
                    // runs from its full tiling and speed back down to zero instead of up from
                    // zero.
                    if (previousState.IsHyper())
                    {
                        densityVolume.parameters.textureTiling = lerp(
                            new Vector3(0.009f, 0.009f, 0.009f),
                            Vector3.zero,
                            t);
                        densityVolume.parameters.textureScrollingSpeed = lerp(
                            new Vector3(6.9f, -6.9f, 6.9f),
                            Vector3.zero,
                            t);
                    }
                };
            }

            _timer = (float)playerShip.VoidJumpTimer;
            if (voidJumpState.IsJumping())
            {
                ListenForUpdate(_ =>
                {
                    // The lambda reads _currentFadeDuration when it runs, so it sees the
                    // fadeInDuration assigned below; for example, a duration of 1 and a ship timer
                    // of 0.25 give t 0.75 and a step of 0.5625.
                    var dt = (float)playerShip.VoidJumpTimer / _currentFadeDuration;
                    var t = (1f - min(dt, 1f));
                    onStep?.Invoke(t * t);
                });
                _isVolumeFadingIn = true;
                _currentFadeDuration = fadeInDuration;
                // The timer starts at the fade duration scaled by the stored weight, while the
                // volume itself is zeroed until Update applies the timer.
                _timer = _currentFadeDuration * _originalVolumeWeight;
                if (_useHDRPVolume)
                    volume.weight = 0;
                playerShip.OnVoidJumpEvent.AddListener(evt =>
                {
                    {
                        // Each void jump event during this transition resets the timer to 0 and
                        // marks the transform as changed.
                        _timer = 0f;
                        transform.hasChanged = true;
                    }
                });
            }
            else if (voidJumpState.IsExiting())
            {
                ListenForUpdate(_ =>
                {
                    // A negative ship timer is treated as 0, which gives a full step of 1.
                    var dt = UnityEngine.Mathf.Max((float)playerShip.VoidJumpTimer, 0f) /
                             _currentFadeDuration;
                    var t = (1f - min(dt, 1f));
                    onStep?.Invoke(t * t);
                });
                _currentFadeDuration = fadeOutDuration;
                _timer = _currentFadeDuration;
                _isVolumeFadingIn = false;
                playerShip.OnVoidJumpEvent.AddListener(evt =>
                {
                    {
                        // On a void jump event while exiting, the timer is set to the fade
                        // duration scaled by the stored weight.
                        _timer = _currentFadeDuration * _originalVolumeWeight;
                        transform.hasChanged = true;
                    }
                });
            }
        }
    }

    public void Update()
    {
        if (_useHDRPVolume)
        {
            // Dividing and multiplying by _originalVolumeWeight cancel out for a non-zero weight,
            // so t is the timer over the fade duration: a timer of 1 with duration 2 gives t 0.5
            // and half the stored weight.
            var t = _timer / _currentFadeDuration / _originalVolumeWeight *
                    _originalVolumeWeight;
            // Both branches apply the same Lerp, which clamps t to 0..1.
            if (_isVolumeFadingIn)
            {
                volume.weight = UnityEngine.Mathf.Lerp(0f, _originalVolumeWeight, t);
            }
            else
            {
                volume.weight = UnityEngine.Mathf.Lerp(0f, _originalVolumeWeight, t);
            }
        }
    }
}
