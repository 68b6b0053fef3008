using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Ship.Modules.Weapons.SpacecraftTurrets
{
    /// <summary>
    /// The power of the ship's turrets, and the shake they take from it: a charging void drive
    /// shakes them about where they rest.
    /// </summary>
    public class TurretPowerModule : MonoBehaviour
    {
        /// <summary>
        /// The turrets it feeds; those below it when none are set.
        /// </summary>
        public Turret[] turrets;

        private readonly Dictionary<Turret, Vector3> _restPositions = new Dictionary<Turret, Vector3>();

        /// <summary>
        /// Moves each turret off its rest place by a random offset of up to the intensity,
        /// never more than the attenuation allows.
        /// </summary>
        public void ShakeTurrets(float intensity, float maxAttenuation)
        {
            if (turrets == null || turrets.Length == 0)
            {
                turrets = GetComponentsInChildren<Turret>();
            }

            var amount = Mathf.Min(intensity, maxAttenuation);
            foreach (var turret in turrets)
            {
                if (turret == null)
                {
                    continue;
                }

                if (!_restPositions.TryGetValue(turret, out var rest))
                {
                    rest = turret.transform.localPosition;
                    _restPositions[turret] = rest;
                }

                turret.transform.localPosition = rest + Random.insideUnitSphere * amount;
            }
        }
    }
}
