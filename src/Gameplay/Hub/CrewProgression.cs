using ExitGames.Client.Photon;

namespace Gameplay.Hub
{
    /// <summary>
    /// A player's place in the crew for a preserved quest, kept in the player's room properties.
    /// </summary>
    public class CrewProgression
    {
        public const string CREW_INDEX_KEY = "CrewIndex";

        /// <summary>
        /// The player's place in the crew; -1 before it is given.
        /// </summary>
        public int CrewIndex = -1;

        /// <summary>
        /// Gives the player its place in the crew, as the crew starts out.
        /// </summary>
        public void InitialCrewProgress(int crewIndex)
        {
            CrewIndex = crewIndex;
        }
    }

    /// <summary>
    /// Reads and writes a player's crew progression in its room properties.
    /// </summary>
    public static class CrewProgressionExtensions
    {
        public static CrewProgression GetProgressions(this Photon.Realtime.Player player)
        {
            var progression = new CrewProgression();
            if (player?.CustomProperties != null && player.CustomProperties.TryGetValue(CrewProgression.CREW_INDEX_KEY, out var value) && value is int index)
            {
                progression.CrewIndex = index;
            }
            return progression;
        }

        public static void SetProgression(this Photon.Realtime.Player player, CrewProgression progression)
        {
            if (player == null || progression == null)
            {
                return;
            }
            player.SetCustomProperties(new Hashtable { { CrewProgression.CREW_INDEX_KEY, progression.CrewIndex } });
        }
    }
}
