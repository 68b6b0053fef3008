using System;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Names a built ship part: the key of its prefab and of the module library that holds it.
    /// </summary>
    [Serializable]
    public class ShipPartID
    {
        public string prefabKey;
        public string libraryKey;
    }
}
