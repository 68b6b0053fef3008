using System.Linq;
using SYSALIN.Ship.Modules;

namespace SYSALIN.Space
{
    public partial class OrbitObject
    {
        /// <summary>
        /// The object's first module of the given kind, among its children; null when it has none.
        /// </summary>
        public CellModule GetControllableModule(ModuleType type)
        {
            return GetComponentsInChildren<CellModule>(true).FirstOrDefault(module => module.ModuleType == type);
        }
    }
}
