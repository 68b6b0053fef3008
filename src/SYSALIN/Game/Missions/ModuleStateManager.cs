using System.Linq;
using Gameplay.Defects;
using SYSALIN.Ship.Modules;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Answers questions about the state of the ship modules in the scene: a module requires
    /// repair while its defect system holds an activated defect.
    /// </summary>
    public static class ModuleStateManager
    {
        public static bool DoAnyModulesRequireRepair()
        {
            return UnityEngine.Object.FindObjectsOfType<CellModule>()
                .Any(module => module.DefectSystem != null && module.DefectSystem.ActiveDefects.Any());
        }
    }
}
