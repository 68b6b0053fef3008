using System.Collections.Generic;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// Reaches the game's services from the controllers: the logistics client that records
    /// tutorial events.
    /// </summary>
    public static class ProxyService
    {
        /// <summary>
        /// Records the tutorial events that happened, in order.
        /// </summary>
        public class LogisticsClient
        {
            public readonly List<string> TutorialLogistics = new List<string>();

            public void AddTutorialLogistic(string id)
            {
                TutorialLogistics.Add(id);
            }
        }

        public static readonly LogisticsClient _logistics = new LogisticsClient();

        public static LogisticsClient LogisticsClientService()
        {
            return _logistics;
        }
    }
}
