/*
 * Resizes a bubble effect to an AOE ability's distance band each time the ability starts. Awake
 * stores the transform's original scale, and OnEnable and OnDisable add and remove the listener on
 * the effect's OnAbilityStarted event. AbilityStarted then rescales the transform and retunes the
 * ParticleSystemScalers on it and its children.
 */
using UnityEngine;

namespace Gameplay.NPC.AI
{
    public class AOEDistanceBubbleFX : MonoBehaviour
    {
        public ToggleableAOEStatModifyAbilityFX AbilityFX;
        public Transform TransformToScale;
        public Vector3 initialScale;
        public void Awake()
        {
            // Captured once, so each start scales from the original size rather than from the
            // previous start's result.
            initialScale = TransformToScale.localScale;
        }
        public void OnEnable()
        {
            AbilityFX.OnAbilityStarted.AddListener(AbilityStarted);
        }
        public void OnDisable()
        {
            AbilityFX.OnAbilityStarted.RemoveListener(AbilityStarted);
        }
        public void AbilityStarted(DurationAOEStatModifyNpcAbility ability)
        {
            float min = ability.MinimumDistanceRadius;
            float max = ability.MaximumDistanceRadius;

            // Ratio of the two radii, used as the size and playback multiplier: with min 20 and
            // max 100 it is 0.2. A zero maximum gives an infinite or NaN ratio.
            float minDistToMaxDist = (min / max);
            Vector3 distBuffer = new Vector3(min/5, min / 5, min/5);
            // Scalers are switched off before the transform changes, and switched back on only
            // after their multipliers are set.
            foreach (ParticleSystemScaler scaler in TransformToScale.GetComponents<ParticleSystemScaler>())
                scaler.enabled = false;
            foreach (ParticleSystemScaler scaler in TransformToScale.GetComponentsInChildren<ParticleSystemScaler>(true))
                scaler.enabled = false;
            // With min 20, x and z become the initial scale times 20, and y becomes the initial y
            // minus 4 (min / 5).
            TransformToScale.localScale = new Vector3(initialScale.x * min, initialScale.y - distBuffer.y, initialScale.z * min);
            foreach (ParticleSystemScaler scaler in TransformToScale.GetComponents<ParticleSystemScaler>())
            {
                scaler.sizeMultiplier = minDistToMaxDist;
                scaler.enabled = true;
                foreach (ParticleSystemScaler.ScaleParameters param in scaler.AdditionalParameters)
                {
                    if (param.have_sizeOverLifetime)
                        param.sizeOverLifetime_multiplier = minDistToMaxDist;
                    if (param.have_playbackSpeed)
                        param.playbackSpeed_multiplier = minDistToMaxDist;
                }
                // Called after the multipliers are assigned, so this pass uses the new values.
                scaler.FirstPass();
            }
            
            foreach(ParticleSystemScaler scaler in TransformToScale.GetComponentsInChildren<ParticleSystemScaler>(true))
            {
                scaler.sizeMultiplier = minDistToMaxDist;
                scaler.enabled = true;
                foreach (ParticleSystemScaler.ScaleParameters param in scaler.AdditionalParameters)
                {
                    if (param.have_sizeOverLifetime)
                        param.sizeOverLifetime_multiplier = minDistToMaxDist;
                    if (param.have_playbackSpeed)
                        param.playbackSpeed_multiplier = minDistToMaxDist;
                }
                scaler.FirstPass();
            }
        }
    }
}
