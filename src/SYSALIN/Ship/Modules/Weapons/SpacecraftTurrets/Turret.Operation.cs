using UnityEngine;

namespace SYSALIN.Ship.Modules.Weapons.SpacecraftTurrets
{
    /// <summary>
    /// Turret's manual operation, as a seated gunner drives it: the trigger held or released, and
    /// the visual turning towards the look point.
    /// </summary>
    public abstract partial class Turret
    {
        /// <summary>
        /// Whether the gunner holds the trigger.
        /// </summary>
        public bool operating;

        /// <summary>
        /// Degrees a second the visual turns towards the look point.
        /// </summary>
        public float turnSpeed = 90f;

        /// <summary>
        /// The part of a two-part turret that pitches; it follows the look point with this part.
        /// </summary>
        public Turret PitchPart;

        /// <summary>
        /// The gunner pulls the trigger.
        /// </summary>
        public virtual void WeaponOperation()
        {
            operating = true;
        }

        /// <summary>
        /// The gunner releases the trigger.
        /// </summary>
        public virtual void StopOperation()
        {
            operating = false;
        }

        /// <summary>
        /// Turns the turret (and its pitching part) towards the look point by at most turnSpeed
        /// degrees a second over the given time.
        /// </summary>
        public void UpdateVisualPosition(float deltaTime)
        {
            TurnTowardsLook(transform, deltaTime);
            if (PitchPart != null && PitchPart != this)
            {
                PitchPart.turretLook = turretLook;
                PitchPart.TurnTowardsLook(PitchPart.transform, deltaTime);
            }
        }

        private void TurnTowardsLook(Transform part, float deltaTime)
        {
            Vector3 direction = turretLook - part.position;
            if (direction.sqrMagnitude <= 0f)
            {
                return;
            }
            Quaternion wanted = Quaternion.LookRotation(direction);
            part.rotation = Quaternion.RotateTowards(part.rotation, wanted, turnSpeed * deltaTime);
        }
    }
}
