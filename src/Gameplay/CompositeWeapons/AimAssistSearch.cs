using System.Collections.Generic;
using SYSALIN.Objects;
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// Finds the spacecraft a scope may help to aim at: those in range inside the cone in front
    /// of it, each with the point it will be at after LocationPrediction seconds.
    /// </summary>
    public class AimAssistSearch
    {
        public float LocationPrediction = 1f;
        public float MaxRange = 500f;
        public float MaxAngle = 15f;

        public Transform Origin;

        public AimAssistSearch(Transform origin)
        {
            Origin = origin;
        }

        public static Vector3 Predict(Component target, float seconds)
        {
            var body = target.GetComponentInParent<OrbitRigidbody>();
            var velocity = body != null ? body.Velocity : Vector3.zero;
            return target.transform.position + velocity * seconds;
        }

        /// <summary>
        /// Every spacecraft in range and in the cone; false when there is none.
        /// </summary>
        public bool Run(out Dictionary<SpaceCraft, Vector3> targets)
        {
            targets = new Dictionary<SpaceCraft, Vector3>();
            if (Origin == null)
                return false;

            foreach (var craft in Object.FindObjectsOfType<SpaceCraft>())
            {
                if (craft == null || craft.transform.IsChildOf(Origin.root))
                    continue;

                var delta = craft.transform.position - Origin.position;
                if (delta.magnitude > MaxRange || Vector3.Angle(Origin.forward, delta) > MaxAngle)
                    continue;

                targets[craft] = Predict(craft, LocationPrediction);
            }

            return targets.Count > 0;
        }

        /// <summary>
        /// The spacecraft the body belongs to, as the only target.
        /// </summary>
        public bool AssistTarget(OrbitRigidbody body, out Dictionary<SpaceCraft, Vector3> targets)
        {
            targets = new Dictionary<SpaceCraft, Vector3>();
            var craft = body != null ? body.GetComponentInParent<SpaceCraft>() : null;
            if (craft == null)
                return false;

            targets[craft] = Predict(craft, LocationPrediction);
            return true;
        }
    }
}
