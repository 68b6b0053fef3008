/*
 * Hides a guided projectile's visual children while it charges and shows them again once a delay
 * ends. ChargeStart stores the range and delay, hides the visuals and schedules OnDelayEnded
 * through the game's action scheduler. OnDelayEnded calls an empty hook and then shows the
 * visuals.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Utils;
using UnityEngine;
using UnityEngine.Serialization;

namespace SYSALIN.Space.Projectiles
{
    public class GuidedNpcProjectileEffect : MonoBehaviour
    {
        [FormerlySerializedAs("guidedNpcProjectile")] [SerializeField]
        public GuidedProjectile guidedProjectile;

        [SerializeField]
        public GameObject[] projectileVisuals;

        public float _range;

        public float _delay;
        
        /// <summary>
        /// Unity calls Reset when the component is added or reset in the editor, so the
        /// GuidedProjectile reference is filled in from the same object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            guidedProjectile = GetComponent<GuidedProjectile>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChargeStart(float range, float delay)
        {
            _range = range;
            _delay = delay;
            ToggleVisuals(false);
            
            // The delay is converted from seconds to whole milliseconds and truncated, so 0.75 s
            // becomes 750 and 0.0005 s becomes 0.
            GameDef.GameActions.Schedule((int)(_delay*1000), 0, OnDelayEnded);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDelayEnded()
        {
            OnDelayBegun();
            ToggleVisuals(true);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDelayBegun()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToggleVisuals(bool isActive)
        {
            // Every entry must be non-null. An empty array does nothing.
            for (int i = 0; i < projectileVisuals.Length; i++)
            {
                projectileVisuals[i].SetActive(isActive);
            }
        }
    }
}
