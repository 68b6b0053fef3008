using System;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A gate in a wall; gates keep a distance from the other walls and gates of their cluster.
    /// </summary>
    public class GateModuleCell : CellModule
    {
        [Serializable]
        public class GateData
        {
            /// <summary>
            /// Walls and gates this near a new gate keep it from being placed.
            /// </summary>
            public float maxClusterProximity = 8f;
        }

        public GateData data = new GateData();
    }
}
