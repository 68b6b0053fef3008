/*
 * Base for lock-on effects. Each subclass implements TrackTarget to aim at its target and show or
 * hide the shared guide line.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace VFX.Weapons
{
    public abstract class LockOnEffect : MonoBehaviour
    {
        [SerializeField]
        public LaserGuideLine line;

        public Transform thisTransform;

        public abstract void TrackTarget();
    }
}
