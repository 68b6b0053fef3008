using System;
using System.Collections.Generic;
using FMODUnity;
using UnityEngine;
using UnityEngine.Serialization;
using Random = UnityEngine.Random;
using System.Runtime.CompilerServices;

namespace Code.Gameplay.Cryptics
{
    /// <summary>
    /// Hold mini-game where the player keeps input held and must pass timed skill checks along the
    /// way.
    /// </summary>
    public class CrypticHold : CrypticCore
    {
        [Tooltip("ScriptableObject that contains the settings of the cryptic")]
        public CrypticHoldProfileData HoldProfileData;

        /// <summary>
        /// Not serialized, so the list exists only at runtime and is empty after a domain reload.
        /// </summary>
        [NonSerialized]
        public List<InputSkillCheck> CurrentSkillChecks;

        /// <summary>
        /// Progress in the 0 to 1 range, runtime only.
        /// </summary>
        [NonSerialized]
        public float NormalizedProgress;
        public bool beingPlayed;
        public Action OnSkillCheckSuccessful;

        /// <summary>
        /// Starts from no progress with the profile's skill checks; the progress waits for the
        /// input to be held.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void StartCrypticGameplay(Action callback)
        {
            base.StartCrypticGameplay(callback);
            _completionSuccess = false;
            beingPlayed = false;
            ResetProgress();
        }

        /// <summary>
        /// Back to no progress, with all of the profile's skill checks ahead.
        /// </summary>
        public void ResetProgress()
        {
            NormalizedProgress = 0;
            CurrentSkillChecks = new List<InputSkillCheck>(HoldProfileData.Profile.SkillChecks ?? new List<InputSkillCheck>());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void StopCrypticGameplay()
        {
            beingPlayed = false;
            CurrentSkillChecks = null;
            base.StopCrypticGameplay();
        }

        /// <summary>
        /// Runs on Unity's fixed timestep, so progress advances at the physics rate, independent of
        /// frame rate. A skill check held through fails the game; a full bar solves it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FixedUpdate()
        {
            if (!beingPlayed)
                return;

            NormalizedProgress = Mathf.Min(1, NormalizedProgress + HoldProfileData.Profile.ProgressPerSecond * Time.fixedDeltaTime);
            if (SkillCheckSkipped())
            {
                beingPlayed = false;
                ResetProgress();
                Fail();
                return;
            }

            if (NormalizedProgress >= 1)
            {
                beingPlayed = false;
                Success();
            }
        }

        /// <summary>
        /// Pressing holds the input and moves the progress on; letting go inside the next skill
        /// check's window passes it, anywhere else fails the game.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnAbilityInput(AbilityInputData inputData)
        {
            if (CurrentSkillChecks == null)
                return;

            if (inputData.inputActionType == AbilityInputActionType.Down)
            {
                beingPlayed = true;
                return;
            }

            if (inputData.inputActionType != AbilityInputActionType.Up || !beingPlayed)
                return;

            beingPlayed = false;
            if (IsInputTimingCorrect())
            {
                SkillCheckPassed();
            }
            else
            {
                ResetProgress();
                Fail();
            }
        }

        /// <summary>
        /// Whether the progress is inside the next skill check's window, widened by the profile's
        /// tolerance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsInputTimingCorrect()
        {
            if (CurrentSkillChecks.Count == 0)
                return false;

            var check = CurrentSkillChecks[0];
            float tolerance = HoldProfileData.Profile.SkillCheckFailTolerance;
            return NormalizedProgress >= check.LowerEnd - tolerance && NormalizedProgress <= check.UpperEnd + tolerance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SkillCheckPassed()
        {
            CurrentSkillChecks.RemoveAt(0);
            PlayCorrectInputSound();
            OnSkillCheckSuccessful?.Invoke();
        }

        /// <summary>
        /// Returns whether a skill check passed by without any input.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SkillCheckSkipped()
        {
            return CurrentSkillChecks.Count > 0
                && NormalizedProgress > CurrentSkillChecks[0].UpperEnd + HoldProfileData.Profile.SkillCheckFailTolerance;
        }
    }
}
