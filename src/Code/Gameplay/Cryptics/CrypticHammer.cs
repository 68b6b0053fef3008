/*
 * Runs a tapping minigame where each key press adds a fixed share to a progress bar, and the bar
 * drains on every frame without a press. Filling the bar completes the cryptic.
 * StartCrypticGameplay must run before any input counts, because _beingPlayed gates both
 * OnAbilityInput and Update. The inputRegistered flag links the two paths: a tap sets it, and the
 * next Update skips one decay step and then clears it.
 */
using System;
using FMODUnity;
using UnityEngine;
using UnityEngine.Serialization;
using System.Runtime.CompilerServices;

namespace Code.Gameplay.Cryptics
{
    public class CrypticHammer : CrypticCore
    {
        [Tooltip("ScriptableObject that contains the settings of the cryptic")]
        public CrypticHammerProfileData HammerProfileData;
        public CrypticHammerProfile _profile;
        public float _modifiedProgressPerTap;
        public bool _beingPlayed;

        [HideInInspector]
        public float NormalizedProgress;
        public Action OnSuccessfulInput;
        public bool inputRegistered;

        /// <summary>
        /// Starts from no progress with the profile's tap value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void StartCrypticGameplay(Action callback)
        {
            base.StartCrypticGameplay(callback);
            _profile = HammerProfileData.Profile;
            // The tap value is read from the profile once per session and used for every tap that
            // follows.
            _modifiedProgressPerTap = _profile.ProgressPerTap;
            NormalizedProgress = 0;
            _completionSuccess = false;
            _beingPlayed = true;
        }

        /// <summary>
        /// Each key press is a tap; the tap that fills the bar solves the puzzle.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnAbilityInput(AbilityInputData inputData)
        {
            if (!_beingPlayed || inputData.inputActionType != AbilityInputActionType.Down)
                return;

            inputRegistered = true;
            // Progress is capped at 1. For example, 0.9 plus 0.25 per tap gives 1, not 1.15, so
            // the check below sees exactly a full bar.
            NormalizedProgress = Mathf.Min(1, NormalizedProgress + _modifiedProgressPerTap);
            PlayCorrectInputSound();
            OnSuccessfulInput?.Invoke();
            if (NormalizedProgress >= 1)
            {
                // This is cleared before Success, so later taps or Updates in the same session
                // leave the progress alone.
                _beingPlayed = false;
                Success();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void StopCrypticGameplay()
        {
            _beingPlayed = false;
            base.StopCrypticGameplay();
        }

        /// <summary>
        /// The progress decays while the game is played; a frame with a tap does not decay.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
        {
            if (!_beingPlayed)
                return;

            // Decay scales with frame time and stops at 0. For example, 0.5 per second over a 0.02
            // s frame removes 0.01.
            if (!inputRegistered)
                NormalizedProgress = Mathf.Max(0, NormalizedProgress - _profile.PassiveProgressDecayPerSecond * Time.deltaTime);
            inputRegistered = false;
        }
    }
}
