/*
 * Holds the settings for player breath effects: one UnityEvent per breath variant, a breathing
 * interval, post-render settings and a tracked transform. It also keeps runtime state for the
 * current breathing type and the cold, heat, irradiation and oxygen levels.
 */
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Client;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.Network;
using SYSALIN.Ship.Object;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering;
using Random = UnityEngine.Random;

namespace VFX.PlayerHealth
{
    public class BreathController : MonoBehaviour
    {
        /// <summary>
        /// Normal, Cold, Hot and Strained each have a matching emit event below; None and
        /// Irradiated have no event of their own.
        /// </summary>
        public enum BreathingType
        {
            None,
            Normal,
            Cold,
            Hot,
            Strained,
            Irradiated
        }

        [SerializeField]
        public UnityEvent OnEmitBreath;

        [SerializeField]
        public UnityEvent OnEmitColdBreath;

        [SerializeField]
        public UnityEvent OnEmitHotBreath;

        [SerializeField]
        public UnityEvent OnEmitStrainedBreath;

        [SerializeField]
        public float breathingInterval;

        [SerializeField]
        public CameraPostRenderSettings settings;

        [SerializeField]
        public Transform trackedGameobject;

        public float _breathingTime;

        public BreathingType _currentBreathingType;

        public float _currentColdStrength;

        public float _currentHeatStrength;

        public float _currentIrradiationLevel;

        public float _currentOxygenLevel;

        public Transform _thisTransform;

        public bool _trackCamera;

        public CharacterAtmosphericDataTracker _atmosphereData;

        public readonly AutoUnsubscribeCollection _listeners;

        public bool _disabled;
    }
}
