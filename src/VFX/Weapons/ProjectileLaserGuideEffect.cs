/*
 * Holds the guide lines and animator for a guided projectile effect, with range, delay, timer and
 * started state.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace VFX.Weapons
{
    public class ProjectileLaserGuideEffect : MonoBehaviour
    {
        [SerializeField]
        public LaserGuideLine[] lines;

        [SerializeField]
        public Animator animator;

        public float _range;

        public float _delay;

        /// <summary>
        /// Names of the animator's time parameter and two triggers, each paired by name with a
        /// static id field below.
        /// </summary>
        public const string NORMALIZED_TIME_KEY= "NormalizedTime";

        public const string BEGIN_TRIGGER_KEY= "BeginGuided";

        public const string ISDONE_TRIGGER_KEY= "IsDone";

        public static readonly int _normalizedTimeKey;

        public static readonly int _beginTriggerKey;

        public static readonly int _isDoneTriggerKey;

        public bool _effectStarted;

        public float _timer;
    }
}
