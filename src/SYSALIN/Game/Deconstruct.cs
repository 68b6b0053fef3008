using System;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Object;
using UnityEngine;

namespace SYSALIN.Game
{
    /// <summary>
    /// Functionality regarding the destruction of modules.
    /// </summary>
    public static class Deconstruct
    {
        public static ConstructResult CanStartDeconstruct(CellModule module)
        {
            if (module == null)
            {
                // A null module is reported as a duplicate rather than as its own result.
                return ConstructResult.CellModule_DuplicateFlag;
            }
            // A module that already has a build box cannot start a second deconstruction.
            if (CellModule.AlreadyHasBuildBox(module))
            {
                return ConstructResult.CellModule_DuplicateFlag;
            }
            if (module.Type == CellModuleType.Bridge)
            {
                return ConstructResult.CellModule_Protected;
            }
            return ConstructResult.None;
        }

        public static ConstructResult CanRemoveModule(CellModule module)
        {
            // Temporary
            if (module.Type == CellModuleType.Bridge)
            {
                return ConstructResult.CellModule_Protected;
            }

            // I've put this complex logic into its own function for readability.
            if (CellModuleExtension.ModuleIsDisconnectedOrIsRoot(module))
            {
                return ConstructResult.CellModule_Protected;
            }

            return ConstructResult.None;
        }

        public static ConstructResult CanUpgradeModule(CellModule module)
        {
            if (module.Type == CellModuleType.Bridge)
            {
                return ConstructResult.CellModule_Protected;
            }

            return ConstructResult.None;
        }

        /// <summary>
        /// Spawns a new <see cref="BuildBox"/> around the supplied <see cref="CellModule"/>.
        /// </summary>
        /// <param name="module">The module to spawn the BuildBox around.</param>
        public static BuildBox CreateBuildBox(CellModule module, BuildSocket buildSocket)
        {
            return BuildBox.Create(module, null, buildSocket);
        }
    }
}
