using System.Collections.Generic;

namespace SYSALIN.Space
{
    /// <summary>
    /// Game-wide tuning values by name, as the game's settings set them.
    /// </summary>
    public class GlobalSettings
    {
        public static GlobalSettings Instance { get; } = new GlobalSettings();

        public readonly Dictionary<string, int> Ints = new Dictionary<string, int>();

        /// <summary>
        /// The whole-number setting <paramref name="name"/>, or 0 when it is not set.
        /// </summary>
        public int GetInt(string name)
        {
            return Ints.TryGetValue(name, out var value) ? value : 0;
        }
    }
}
