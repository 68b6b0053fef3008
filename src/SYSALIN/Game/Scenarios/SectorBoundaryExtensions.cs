using UnityEngine;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// Positions within a sector's bounds.
    /// </summary>
    public static class SectorBoundaryExtensions
    {
        /// <summary>
        /// A point on the horizontal ring between the minimum and maximum range around the centre;
        /// radius gives its distance. A point on a blocked cell of the sector is tried again, up
        /// to ten times.
        /// </summary>
        public static Vector3 GeneratePositionInDonutWithChecks(Vector3 center, out float radius, float minRange, float maxRange, GameSessionSector sector)
        {
            Vector3 position = center;
            radius = 0f;
            for (int attempt = 0; attempt < 10; attempt++)
            {
                radius = Random.Range(minRange, maxRange);
                float angle = Random.Range(0f, 2f * Mathf.PI);
                position = center + new Vector3(Mathf.Cos(angle), 0f, Mathf.Sin(angle)) * radius;
                if (sector == null || sector.Grid.GetBlockedCell(position) == null)
                {
                    break;
                }
            }
            return position;
        }
    }
}
