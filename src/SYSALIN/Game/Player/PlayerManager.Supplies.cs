using System.Collections.Generic;
using ResourceAssets;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// PlayerManager as the supplies read it: each room slot's profile and current ship.
    /// </summary>
    public partial class PlayerManager
    {
        private static readonly Dictionary<int, ActorProfile> s_profilesByActor = new Dictionary<int, ActorProfile>();

        /// <summary>
        /// The current ship of the player in each room slot, by slot.
        /// </summary>
        public static readonly List<ShipLoadoutDataRef> CurrentPlayerShips = new List<ShipLoadoutDataRef>();

        /// <summary>
        /// The profile kept for the room slot, made empty the first time it is asked for.
        /// </summary>
        public static ActorProfile GetPlayerProfileByActorNumber(int actorIndex)
        {
            if (!s_profilesByActor.TryGetValue(actorIndex, out ActorProfile profile))
            {
                profile = new ActorProfile();
                s_profilesByActor[actorIndex] = profile;
            }
            return profile;
        }

        /// <summary>
        /// The ship of the player in the slot; an empty reference when none is set.
        /// </summary>
        public static ShipLoadoutDataRef GetCurrentPlayerShip(int playerIndex)
        {
            return playerIndex >= 0 && playerIndex < CurrentPlayerShips.Count && CurrentPlayerShips[playerIndex] != null
                ? CurrentPlayerShips[playerIndex]
                : new ShipLoadoutDataRef();
        }
    }

    /// <summary>
    /// A room player's profile as the supplies read it.
    /// </summary>
    public class ActorProfile
    {
        public readonly PlayerProgression Progression = new PlayerProgression();
    }

    /// <summary>
    /// A player's career progression: the alloy bonus its orbital career gives each run.
    /// </summary>
    public class PlayerProgression
    {
        public int PlayerCareerOrbitalBonus;
    }
}
