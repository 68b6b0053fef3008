using System;
using UI.Core;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A module's entry in the build wizard: the ship asset stats it shows.
    /// </summary>
    [Serializable]
    public class CellModuleWizardItem
    {
        public ShipAsset asset;
    }
}
