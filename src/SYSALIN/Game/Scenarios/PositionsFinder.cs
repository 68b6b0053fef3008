using System.Collections.Generic;
using SYSALIN.Game.Scenarios.Actions;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// Spreads spawned units around a positioning config's point so that they do not overlap.
    /// </summary>
    public static class PositionsFinder
    {
        /// <summary>
        /// Distance kept between two units placed together.
        /// </summary>
        public const float Spacing = 20f;

        /// <summary>
        /// Puts the units on a ring around the config's position, one spacing apart, facing the
        /// config's rotation; a single unit sits on the point itself.
        /// </summary>
        public static void CalculateSpawnsPositions(List<SpaceCraft> units, PositioningConfig config)
        {
            int count = units.Count;
            float radius = count > 1 ? Spacing * count / (2f * Mathf.PI) : 0f;
            for (int i = 0; i < count; i++)
            {
                var unit = units[i];
                if (unit == null)
                {
                    continue;
                }
                float angle = count > 1 ? i * 2f * Mathf.PI / count : 0f;
                Vector3 offset = new Vector3(Mathf.Cos(angle), 0f, Mathf.Sin(angle)) * radius;
                unit.transform.SetPositionAndRotation(config.position + config.rotation * offset, config.rotation);
            }
        }
    }
}
