using System;
using FMODUnity;
using UnityEngine;
using UnityEngine.Serialization;
using System.Runtime.CompilerServices;

namespace Code.Gameplay.Cryptics
{
    /// <summary>
    /// Tap mini-game where each registered input advances a progress bar toward completion.
    /// </summary>
    public class CrypticHammer : CrypticCore
    {
        [Tooltip("ScriptableObject that contains the settings of the cryptic")]
        public CrypticHammerProfileData HammerProfileData;
        /// <summary>
        /// Runtime profile, kept apart from the serialized HammerProfileData asset.
        /// </summary>
        public CrypticHammerProfile _profile;
        public float _modifiedProgressPerTap;
        public bool _beingPlayed;

        /// <summary>
        /// Hidden in the Inspector because it is runtime state rather than a setting.
        /// </summary>
        [HideInInspector]
        public float NormalizedProgress;
        /// <summary>
        /// Raised on each accepted tap so listeners such as the HUD can react.
        /// </summary>
        public Action OnSuccessfulInput;
        public bool inputRegistered;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void StartCrypticGameplay(Action callback) {}


        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnAbilityInput(AbilityInputData inputData) {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void StopCrypticGameplay() {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update() {}
    }
}
