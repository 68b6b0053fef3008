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

        /// <summary>
        /// The threat each NPC poses: whom it targets.
        /// </summary>
        public class ThreatRegistry
        {
            public readonly Dictionary<SYSALIN.Space.OrbitObject, Threat> threats = new Dictionary<SYSALIN.Space.OrbitObject, Threat>();

            /// <summary>
            /// The owner's threat, made on first ask.
            /// </summary>
            public Threat GetThreat(SYSALIN.Space.OrbitObject owner)
            {
                if (!threats.TryGetValue(owner, out var threat))
                {
                    threat = new Threat(owner);
                    threats[owner] = threat;
                }
                return threat;
            }
        }

        /// <summary>
        /// The star guard bounty: whether the star guard is inside a player's aggro zone.
        /// </summary>
        public class BountyTracker
        {
            public bool IsStarGuardInPlayerAggroZone;
        }

        /// <summary>
        /// The shop items the players own; none until granted.
        /// </summary>
        public class ShopItems
        {
            public readonly HashSet<ShopItemId> Owned = new HashSet<ShopItemId>();

            public bool IsItemAvailable(ShopItemId item)
            {
                return Owned.Contains(item);
            }
        }

        public static readonly LogisticsClient _logistics = new LogisticsClient();
        public static readonly ThreatRegistry _threats = new ThreatRegistry();
        public static readonly BountyTracker _bounty = new BountyTracker();
        public static readonly ShopItems _shopItems = new ShopItems();

        public static ThreatRegistry ThreatService() => _threats;

        public static BountyTracker BountyService() => _bounty;

        public static ShopItems ShopItemService() => _shopItems;

        public static LogisticsClient LogisticsClientService()
        {
            return _logistics;
        }
    }
}
