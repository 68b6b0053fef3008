using System.Collections.Generic;

namespace Analytics
{
    /// <summary>
    /// The game manager's analytics events, sent through the AnalyticsManager.
    /// </summary>
    public class GameManagerAnalytics
    {
        private static GameManagerAnalytics instance;

        /// <summary>
        /// Created on first access.
        /// </summary>
        public static GameManagerAnalytics Instance => instance ??= new GameManagerAnalytics();

        /// <summary>
        /// Sends which weapon (rocket, torpedo, mine ...) a player used from which ship model and
        /// from where (a turret ...).
        /// </summary>
        public void logisticsWeaponShipSubmit(string weaponType, string shipModelId, string source)
        {
            var data = new Dictionary<string, object>
            {
                { "weaponType", weaponType },
                { "shipModelId", shipModelId },
                { "source", source },
            };
            AnalyticsManager.Instance.SendPlayfabEvent("logistics_weapon_ship_submit", data);
        }
    }
}
