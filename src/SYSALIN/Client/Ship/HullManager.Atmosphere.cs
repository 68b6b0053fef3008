/*
 * Keeps the hull world's list of atmosphere points free of nulls and duplicates; removing a point
 * that is not registered does nothing.
 */
using System.Collections.Generic;
using Gameplay.Atmosphere;

namespace SYSALIN.Client.Ship
{
    public partial class HullManager
    {
        public partial class HullWorldSpace
        {
            /// <summary>
            /// The atmosphere points registered in the hull's world, each once.
            /// </summary>
            public readonly List<AtmospherePoint> AtmospherePoints = new List<AtmospherePoint>();

            public void AddAtmospherePoint(AtmospherePoint point)
            {
                // Contains scans the whole list, so each add costs time in proportion to the
                // number of points already held.
                if (point != null && !AtmospherePoints.Contains(point))
                {
                    AtmospherePoints.Add(point);
                }
            }

            public void RemoveAtmospherePoint(AtmospherePoint point)
            {
                AtmospherePoints.Remove(point);
            }
        }
    }
}
