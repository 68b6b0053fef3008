using System.Collections.Generic;

namespace SYSALIN.Space
{
    public partial class OrbitObject
    {
        /// <summary>
        /// The spacecraft this object carries, as they were added.
        /// </summary>
        public readonly List<SpaceCraft> SpaceCrafts = new List<SpaceCraft>();
    }
}
