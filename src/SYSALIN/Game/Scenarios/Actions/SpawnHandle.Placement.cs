using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// Where a spawn request places its objects: the reference point and rotation, the
    /// distribution in use, the points already taken and the volume around the reference point.
    /// </summary>
    public partial class SpawnHandle
    {
        /// <summary>
        /// The volumes that spawned objects take up around a point.
        /// </summary>
        public class SpawnVolumes
        {
            public readonly List<Bounds> Volumes = new List<Bounds>();

            /// <summary>
            /// One box holding every volume; a unit box at the centre when there is none.
            /// </summary>
            public Bounds GetBounds(Vector3 center)
            {
                if (Volumes.Count == 0)
                {
                    return new Bounds(center, Vector3.one);
                }
                Bounds bounds = Volumes[0];
                for (int i = 1; i < Volumes.Count; i++)
                {
                    bounds.Encapsulate(Volumes[i]);
                }
                return bounds;
            }

            public Bounds GetBounds()
            {
                return GetBounds(Vector3.zero);
            }
        }

        /// <summary>
        /// The points that spawned objects already take up.
        /// </summary>
        public readonly List<Vector3> TakenPositions = new List<Vector3>();

        public readonly SpawnVolumes ReferenceVolumes = new SpawnVolumes();

        public DistributionSettings _distributionSettings;

        public Vector3 ReferenceCoordinates => Position;

        public Quaternion ReferenceRotation => Rotation;

        /// <summary>
        /// The distribution that overrides the default one, else a default of this handle's own.
        /// </summary>
        public DistributionSettings distributionSettings => OverrideDistribution ?? (_distributionSettings ??= DistributionSettings.Default);

        /// <summary>
        /// Moves the reference point; a point taking up space is also kept so later placements
        /// avoid it.
        /// </summary>
        public void SetPosition(Vector3 position, bool isTakingUpSpace = false)
        {
            Position = position;
            if (isTakingUpSpace)
            {
                TakenPositions.Add(position);
            }
        }
    }
}
