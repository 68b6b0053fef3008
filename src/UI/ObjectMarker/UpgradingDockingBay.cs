using UnityEngine;

namespace UI.ObjectMarker
{
    /// <summary>
    /// A docking bay that takes an upgrade module.
    /// </summary>
    public class UpgradingDockingBay : MonoBehaviour, IUpgradeModule
    {
        [SerializeField] public UpgradeModuleData moduleData;

        public UpgradeModuleData ModuleData => moduleData;
    }
}
