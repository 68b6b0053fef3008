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

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void StartCrypticGameplay(Action callback) {}


        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void StopCrypticGameplay() {}


        /// <summary>
        /// Runs on Unity's fixed timestep, so progress advances at the physics rate, independent of
        /// frame rate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FixedUpdate() {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnAbilityInput(AbilityInputData inputData) {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsInputTimingCorrect() => default;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SkillCheckPassed() { }

        /// <summary>
        /// Returns whether a skill check passed by without any input.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SkillCheckSkipped() => default;
    }
}
