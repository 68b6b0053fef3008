using System;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The kind of a ship module, where scenario actions treat kinds apart.
    /// </summary>
    [Serializable]
    public enum ShipModuleType
    {
        None,
        Turret,
        Turret_Gun,
        Turret_Blunderbuss,
        Turret_Fortress,
        Turret_Railgun,
    }
}
