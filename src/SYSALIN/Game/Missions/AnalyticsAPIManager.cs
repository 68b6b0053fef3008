using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Sends the game's analytics triggers; here they are kept in order and logged.
    /// </summary>
    public static class AnalyticsAPIManager
    {
        public static readonly List<string> SentTriggers = new List<string>();

        public static void SendFabricatorNagTrigger(string trigger)
        {
            SentTriggers.Add(trigger);
            Debug.Log($"Analytics trigger: {trigger}");
        }
    }
}
