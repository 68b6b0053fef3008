using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// Helpers for ships that a scenario places.
    /// </summary>
    public static class ShipUtilities
    {
        /// <summary>
        /// Fits the ship's trails to a placement by the distribution: the trails are cleared, so the
        /// move from where the ship was made to its placed point leaves no streak.
        /// </summary>
        public static void SetTrailRendererSettings(GameObject ship, DistributionSettings distribution)
        {
            if (ship == null)
            {
                return;
            }

            foreach (var trail in ship.GetComponentsInChildren<TrailRenderer>(true))
            {
                trail.Clear();
            }
        }
    }
}
