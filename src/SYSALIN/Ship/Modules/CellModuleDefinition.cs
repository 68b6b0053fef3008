using System;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// What kind of module a cell module is.
    /// </summary>
    [Serializable]
    public class CellModuleDefinition
    {
        public ModuleType ModuleType = ModuleType.None;
    }
}
