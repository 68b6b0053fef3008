using System.Collections.Generic;

namespace Client
{
    /// <summary>
    /// Names of the network's server clusters as players read them.
    /// </summary>
    public class RegionManager
    {
        private static readonly Dictionary<string, string> ProperNames = new Dictionary<string, string>
        {
            { "asia", "Asia" },
            { "au", "Australia" },
            { "cae", "Canada, East" },
            { "eu", "Europe" },
            { "in", "India" },
            { "jp", "Japan" },
            { "ru", "Russia" },
            { "rue", "Russia, East" },
            { "za", "South Africa" },
            { "sa", "South America" },
            { "kr", "South Korea" },
            { "tr", "Turkey" },
            { "us", "USA, East" },
            { "usw", "USA, West" },
        };

        /// <summary>
        /// The cluster's name; an unknown code is shown upper-cased.
        /// </summary>
        public string GetClusterNameProper(string clusterCode)
        {
            if (string.IsNullOrEmpty(clusterCode))
            {
                return string.Empty;
            }

            return ProperNames.TryGetValue(clusterCode.ToLowerInvariant(), out var name) ? name : clusterCode.ToUpperInvariant();
        }
    }

    public partial class Game
    {
        /// <summary>
        /// The cluster names the menus show.
        /// </summary>
        public static RegionManager RegionManager { get; } = new RegionManager();
    }
}
