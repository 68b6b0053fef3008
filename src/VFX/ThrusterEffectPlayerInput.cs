/*
 * A thruster effect driven by the piloting player's thrust input, or by ship engine state on NPC
 * ships. On a player ship the target is the largest thrust among the axes chosen by flags, and
 * _lastSpeedValue approaches it a step at a time. The boost scaler from the player's visual damage
 * effects scales the whole object and can replace the audio value. A void-jump routine replays
 * full visuals once the value has come to rest at zero, latched through _loopOnce and
 * voidJumpInitializationAlternative. The effect also claims the camera manager's booster thruster
 * slot.
 */
using Cinemachine;
using Gameplay.Damage;
using Gameplay.Ship;
using SYSALIN.Client.Player;
using UnityEngine;
using UnityEngine.Rendering.HighDefinition;
using static UnityEngine.Mathf;

namespace VFX
{
    [System.Obsolete]
    public partial class ThrusterEffectPlayerInput : ThrusterEffectBase
    {
        public const float THRUSTER_AUDIO_PARAM_THRESHOLD = .02f;
        /// <summary>
        /// Bits 0 to 7 are input axes and bits 8 to 15 the matching speed axes, each exactly eight
        /// bits above its input flag; GetFlagValue depends on that offset.
        /// </summary>
        [System.Flags]
        [System.Serializable]
        public enum ThrustFlags
        {
            None = 0,
            Input_Forward = 1 << 0,
            Input_Back = 1 << 1,
            Input_StrafeRight = 1 << 2,
            Input_StrafeLeft = 1 << 3,
            Input_Up = 1 << 4,
            Input_Down = 1 << 5,
            Input_TurnRight = 1 << 6,
            Input_TurnLeft = 1 << 7,
            Speed_Forward = 1 << 8,
            Speed_Back = 1 << 9,
            Speed_StrafeRight = 1 << 10,
            Speed_StrafeLeft = 1 << 11,
            Speed_Up = 1 << 12,
            Speed_Down = 1 << 13,
            Speed_TurnRight = 1 << 14,
            Speed_TurnLeft = 1 << 15,
        }

        [Header("Input")] 
        [SerializeField] public ThrustFlags flags;

        [Header("Input related Audio param")]
        [SerializeField] public string sfxParameter = "";

        /// <summary>
        /// Only the exact value Speed_Forward switches the audio to the boost scaler in
        /// SetAudioEffects.
        /// </summary>
        [SerializeField] public ThrustFlags parameterFlags;

        /// <summary>
        /// NPC ships skip the player controller and take their state from the ship engine.
        /// </summary>
        [SerializeField] public bool isNPCship = false;

        public bool _isProp = false;

        /// <summary>
        /// The player's controller and camera manager above this effect; null on a prop.
        /// </summary>
        public PlayerController playerController;
        public CameraManager cameraManager;

        /// <summary>
        /// Set in the inspector where the effect re-plays its void-jump visuals once the thrust
        /// has come to rest.
        /// </summary>
        [SerializeField] public bool voidJumpReInitialization;

        /// <summary>
        /// Whether void-jump visuals may start now: re-initialisation is wanted and the value has
        /// reached 0 since the last time.
        /// </summary>
        public bool voidJumpInitializationAlternative;

        /// <summary>
        /// Set in the inspector where the visuals are turned off at rest outside a void jump.
        /// </summary>
        [SerializeField] public bool DisableVisualsOnBoost;

        /// <summary>
        /// The boost scaler read from the ship's visual damage effects this frame.
        /// </summary>
        public float scaler;
        public float _previousAudioEffectValue = 0f;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ThrusterEffectPlayerInput()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Awake()
        {
            // Looked up before base.Awake; both stay null when the effect has no player above it.
            playerController = transform.GetComponentInParent<PlayerController>();
            cameraManager = transform.GetComponentInParent<CameraManager>();
            base.Awake();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Start()
        {
            // Without a controller base.Start is skipped, so _lastSpeedValue and _loopOnce keep
            // their defaults and startsEnabled is not applied.
            if (playerController == null)
            {
                return;
            }

            base.Start();

            _isProp = playerController == null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void SetVisualEffects(float value)
        {
            if (isNPCship)
            {
                // NPC values are used without smoothing.
                _lastSpeedValue = value;
                base.SetVisualEffects(value);

                // Latches once value is exactly 0, and stays set until
                // ActivateVoidJumpVisualEffects clears it.
                _loopOnce = value == 0 || _loopOnce;
                voidJumpInitializationAlternative = voidJumpReInitialization && _loopOnce;

                if (voidJumpInitializationAlternative && value == 0)
                {
                    // This re-enters SetVisualEffects with 1, so the zero test fails there and the
                    // recursion stops after one level.
                    ActivateVoidJumpVisualEffects();
                }

                return;
            }

            if (playerController == null)
            {
                return;
            }

            float maxValueInGroup =  GetMaxThrustValue(flags);

            // Moves 2% of the gap toward the target per call. From 0 toward 1 it reads 0.02, then
            // 0.0396, and it snaps to the target once within 0.01.
            _lastSpeedValue = Lerp(_lastSpeedValue, maxValueInGroup, 0.02f);

            if (Abs(_lastSpeedValue - maxValueInGroup) < 0.01f)
                _lastSpeedValue = maxValueInGroup;

            // The scale follows the raw value, while color, light and volume follow the smoothed
            // value just updated.
            base.SetVisualEffects(value);

            _loopOnce = Approximately(value, 0) || _loopOnce;
            voidJumpInitializationAlternative = voidJumpReInitialization && _loopOnce;

            // Needs the smoothed value itself to be at rest, not just the raw value at zero.
            if (voidJumpInitializationAlternative && Approximately(_lastSpeedValue, 0))
            {
                // Inside this call _newSpeedValue becomes 1, so a nested call back here returns at
                // once.
                ActivateVoidJumpVisualEffects();
            }
            
            // DisableVoidJumpVisualEffects acts only while the boost scaler is at most 0.04, and
            // the flag it sets is recomputed at the top of the next call.
            if (!voidJumpInitializationAlternative && DisableVisualsOnBoost && Approximately(_lastSpeedValue, 0))
            {
                DisableVoidJumpVisualEffects();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void InitializeBoosterEffect()
        {
            if (isNPCship)
            {
                return;
            }

            if (playerController == null)
            {
                return;
            }

            // The first effect to get here claims the booster slot. The slot is read through the
            // controller's CameraManager, but the flag is set on the camera manager found in
            // Awake.
            if (playerController.CameraManager.boosterVituxThruster == null)
            {
                playerController.CameraManager.boosterVituxThruster = this;
                cameraManager.boosterReInitura=true;
                return;
            }

            // While boosterReInitura is false, a later effect never takes an occupied slot.
            if (cameraManager.boosterReInitura == false)
            {
                return;
            }

            if (overrideTargetTransform != null)
            {
                // Only an effect with a ShipEngine on its override target takes over an occupied
                // slot; this method never clears boosterReInitura.
                overrideTargetTransform.TryGetComponent<ShipEngine>(out _shipEngine);
                if (_shipEngine != null)
                {
                    playerController.CameraManager.boosterVituxThruster = this;
                }
            }

            cameraManager.boosterReInitura=true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Update()
        {
            // Without a controller only the base frame runs: the value, the boost flag, the
            // visuals and the tint.
            if (playerController == null)
            {
                base.Update();
                return;
            }

            scaler = playerController.VisualDamageEffects.shipBoostScaler;
            
            // The uniform scale is set first. base.Update then rewrites the z component from
            // scalingCurve, so only x and y keep this boost scale.
            transform.localScale = scalingCurveBoosed.Evaluate(scaler) * Vector3.one;
            
            base.Update();

            // Runs every frame after the visuals, so the booster slot can change hands on any
            // frame.
            InitializeBoosterEffect();

            float maxValueInGroup =  GetMaxThrustValue(flags);

            // Repeats the smoothing step that SetVisualEffects already took during base.Update, so
            // on a player ship the value moves twice per frame.
            _lastSpeedValue = Lerp(_lastSpeedValue, maxValueInGroup, 0.02f);

            if (Abs(_lastSpeedValue - maxValueInGroup) < 0.01f)
                _lastSpeedValue = maxValueInGroup;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public float GetMaxThrustValue(ThrustFlags thrustFlags)
        {
            // Starts at 0, so negative axis values never lower the result.
            float maxValueInGroup = 0f;

            // The input and speed flags of an axis select the same ThrustValues entry. Example:
            // Input_Forward | Speed_Up with Forward 0.3 and Up 0.7 gives 0.7.
            if ((thrustFlags & (ThrustFlags.Input_Forward | ThrustFlags.Speed_Forward)) != 0)
            {
                maxValueInGroup = Max(maxValueInGroup, playerController.ThrustValues.Forward);
            }

            if ((thrustFlags & (ThrustFlags.Input_Back | ThrustFlags.Speed_Back)) != 0)
            {
                maxValueInGroup = Max(maxValueInGroup, playerController.ThrustValues.Back);
            }

            if ((thrustFlags & (ThrustFlags.Input_StrafeLeft | ThrustFlags.Speed_StrafeLeft)) != 0)
            {
                maxValueInGroup = Max(maxValueInGroup, playerController.ThrustValues.StrafeLeft);
            }

            if ((thrustFlags & (ThrustFlags.Input_StrafeRight | ThrustFlags.Speed_StrafeRight)) != 0)
            {
                maxValueInGroup = Max(maxValueInGroup, playerController.ThrustValues.StrafeRight);
            }

            if ((thrustFlags & (ThrustFlags.Input_Up | ThrustFlags.Speed_Up)) != 0)
            {
                maxValueInGroup = Max(maxValueInGroup, playerController.ThrustValues.Up);
            }

            if ((thrustFlags & (ThrustFlags.Input_Down | ThrustFlags.Speed_Down)) != 0)
            {
                maxValueInGroup = Max(maxValueInGroup, playerController.ThrustValues.Down);
            }

            if ((thrustFlags & (ThrustFlags.Input_TurnLeft | ThrustFlags.Speed_TurnLeft)) != 0)
            {
                maxValueInGroup = Max(maxValueInGroup, playerController.ThrustValues.TurnLeft);
            }

            if ((thrustFlags & (ThrustFlags.Input_TurnRight | ThrustFlags.Speed_TurnRight)) != 0)
            {
                maxValueInGroup = Max(maxValueInGroup, playerController.ThrustValues.TurnRight);
            }

            return maxValueInGroup;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public float GetFlagValue(ThrustFlags flag)
        {
            int bit = 0;
            // Counts the position of the highest set bit. Example: Input_StrafeLeft, bit 3, shifts
            // to 4, 2, 1 and 0, giving 3, so the result is the larger of ThrustValues[3] and
            // ThrustValues[11]. None reads entries 0 and 8, and with several flags set only the
            // highest one counts.
            for (uint bits = (uint)flag >> 1; bits != 0; bits >>= 1)
            {
                bit++;
            }

            return Max(playerController.ThrustValues[bit], playerController.ThrustValues[bit + 8]);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ActivateVoidJumpVisualEffects()
        {
            // Acts only while the effect value is near zero; once this sets it to 1, further calls
            // do nothing until the value drops again.
            if (!Approximately(_newSpeedValue, 0))
                return;

            _newSpeedValue = 1;

            // Pushes full visuals and the boost tint at once instead of waiting for the next
            // Update.
            SetVisualEffects(_newSpeedValue);
            SetAudioEffects(_newSpeedValue);

            // Clearing both latches means the replay waits until the value reaches 0 again.
            voidJumpInitializationAlternative = _loopOnce = false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DisableVoidJumpVisualEffects()
        {
            // While the boost scaler is above 0.04, nothing changes.
            if (playerController.VisualDamageEffects.shipBoostScaler > 0.04f)
                return;
            
            voidJumpInitializationAlternative = true;
            _loopOnce = false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool IsActive()
        {
            if (isNPCship)
            {
                if (overrideTargetTransform != null)
                {
                    overrideTargetTransform.TryGetComponent<ShipEngine>(out _shipEngine);
                    if (_shipEngine != null)
                        return _shipEngine.IsThrusterActive;
                }

                return true;
            }

            if (playerController != null)
            {
                // A player ship's thruster is active only while its player is steering.
                return playerController.IsSteeringShip;
            }

            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void SetAudioEffects(float value)
        {
            // Without an emitter or a controller, the base boost tint is skipped as well.
            if (sfxEmitter == null)
            {
                return;
            }

            if (playerController == null)
            {
                return;
            }

            // Only the exact flag Speed_Forward qualifies; the boost tint is then forced on and
            // follows the boost scaler instead of the effect value.
            if(UseBoosted() && parameterFlags == ThrustFlags.Speed_Forward)
            {
                _useBoostEffect = true;
                value = scaler;                
            }

            // Sets the FMOD parameter Thruster_On from the magnitude of _previousAudioEffectValue;
            // the third argument tells FMOD to ignore the parameter's seek speed.
            sfxEmitter.EventInstance.setParameterByName("Thruster_On", Abs(_previousAudioEffectValue), true);
            // The base step then blends the material tint toward boostColor.
            base.SetAudioEffects(value);
        }
    }
}
