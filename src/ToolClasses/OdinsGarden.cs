using System.Collections.Generic;

namespace ToolClasses
{
    /// <summary>
    /// The values of the mission perks in force, by perk id.
    /// </summary>
    public static partial class OdinsGarden
    {
        public static readonly Dictionary<string, float> MissionPerkValues = new Dictionary<string, float>();

        /// <summary>
        /// The value of the perk, or <paramref name="defaultValue"/> while it is not in force.
        /// </summary>
        public static float GetMissionPerkValue(string perkId, float defaultValue)
        {
            return MissionPerkValues.TryGetValue(perkId, out float value) ? value : defaultValue;
        }
    }
}
