using System;

namespace SYSALIN.Profile
{
    /// <summary>
    /// What the player sees of a saved ship loadout: its name, by which it is also removed.
    /// </summary>
    [Serializable]
    public class ShipLoadoutDescription
    {
        public string Name;

        public ShipLoadoutDescription(string name)
        {
            Name = name;
        }
    }
}
