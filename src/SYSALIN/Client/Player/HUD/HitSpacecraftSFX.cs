/*
 * Plays the projectile-hit sound as an FMOD one-shot, choosing the critical event when the hit is
 * critical and that event is set, otherwise the normal one, and placing it at the projectile, else
 * at the target's transform, else at this component's own position.
 */
using FMODUnity;
using Gameplay.CompositeWeapons;
using UnityEngine;

namespace SYSALIN.Client.Player.HUD
{
    /// <summary>
    /// The sound of the player's projectile hitting a spacecraft, played where the hit landed.
    /// </summary>
    public class HitSpacecraftSFX : MonoBehaviour
    {
        [SerializeField]
        public EventReference hitSpacecraftEvent;

        [SerializeField]
        public EventReference criticalHitSpacecraftEvent;

        public static void PlayHitSpaceCraftSFX(WeaponHitInfo hitInfo)
        {
            if (hitInfo.Target == null)
            {
                return;
            }
            var sfx = MonoSingleton<HitSpacecraftSFX>.Instance;
            var sound = hitInfo.isCritical && !sfx.criticalHitSpacecraftEvent.IsNull ? sfx.criticalHitSpacecraftEvent : sfx.hitSpacecraftEvent;
            // Nothing plays when neither event is configured, or when a non-critical hit finds
            // only the critical event set.
            if (sound.IsNull)
            {
                return;
            }
            var position = hitInfo.Projectile != null ? hitInfo.Projectile.transform.position
                : hitInfo.Target.Transform != null ? hitInfo.Target.Transform.position : sfx.transform.position;
            RuntimeManager.PlayOneShot(sound, position);
        }
    }
}
