using System.Collections.Generic;
using System.Linq;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The modules of one ship, with the ones missions look for by kind.
    /// </summary>
    public class ShipModuleCollection
    {
        public readonly List<CellModule> modules;

        public ShipModuleCollection(IEnumerable<CellModule> modules)
        {
            this.modules = modules != null ? modules.Where(module => module != null).ToList() : new List<CellModule>();
        }

        /// <summary>
        /// The ship's fabricator; null when it has none.
        /// </summary>
        public FabricatorModule fabricatorModule => modules.OfType<FabricatorModule>().FirstOrDefault();
    }
}
