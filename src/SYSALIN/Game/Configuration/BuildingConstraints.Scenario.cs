using System;
using System.Collections.Generic;

namespace SYSALIN.Game.Configuration
{
    public partial class BuildingConstraints
    {
        /// <summary>
        /// The limit on how many of one module type a scenario may have.
        /// </summary>
        [Serializable]
        public class ModuleConstraint
        {
            public Type Type;
            public int NumberBuiltInScene;
            public int MaxAmtPerScenario;
        }

        /// <summary>
        /// How near the grid's origin nothing may be built.
        /// </summary>
        public float BuildMature;

        /// <summary>
        /// How many clusters a hull may have.
        /// </summary>
        public int MaxClusterAmount = int.MaxValue;

        public List<ModuleConstraint> ModuleConstraints = new List<ModuleConstraint>();
    }
}
