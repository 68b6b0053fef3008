using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// Collects the field-of-view effects of the weapons: the push of their shots, the spin of
    /// spun-up barrels and distortions; the camera reads the totals.
    /// </summary>
    public class FOVManager
    {
        private static FOVManager instance;

        public static FOVManager Instance => instance ??= new FOVManager();

        public float Force;
        public bool SpinActive;
        public Vector2 Distortion;
        public float DistortionDuration;

        /// <summary>
        /// Adds the weapon's shot push to the view and to its radial field of view and blur.
        /// </summary>
        public void AddModuleForce(WeaponFireFeedback module)
        {
            if (module == null)
                return;

            Force += module.Force;
            module.RadialFov += module.Force;
            module.Blur += module.Force;
        }

        public void AddModuleForceAndActivateSpin(WeaponFireFeedback module)
        {
            AddModuleForce(module);
            SpinActive = true;
        }

        /// <summary>
        /// Distorts the view in the direction for the duration; additive adds to the current one.
        /// </summary>
        public void DistortFieldOfView(Vector2 direction, float duration, bool additive)
        {
            Distortion = additive ? Distortion + direction : direction;
            DistortionDuration = duration;
        }

        /// <summary>
        /// Lets the effects fade: push and distortion decay over time, and spin stops once the
        /// push is gone.
        /// </summary>
        public void Tick(float deltaTime)
        {
            Force = Mathf.MoveTowards(Force, 0f, deltaTime);
            DistortionDuration = Mathf.Max(0f, DistortionDuration - deltaTime);
            if (DistortionDuration <= 0f)
                Distortion = Vector2.zero;
            if (Force <= 0f)
                SpinActive = false;
        }
    }
}
