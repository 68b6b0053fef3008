using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using Photon.Pun;

namespace SYSALIN.Game
{
    /// <summary>
    /// Where CGScenarioState keeps its values: one table per state class inside each player's
    /// custom properties, under the class name.
    /// </summary>
    public partial class CGScenarioState
    {
        /// <summary>
        /// The mission manager of the scene.
        /// </summary>
        public SYSALIN.Game.Missions.MissionManager GetMissionManager()
        {
            return FindObjectOfType<SYSALIN.Game.Missions.MissionManager>();
        }

        /// <summary>
        /// The key of this state's table in the players' custom properties.
        /// </summary>
        public string ClassName => GetType().Name;

        /// <summary>
        /// True for the property names set aside for other uses.
        /// </summary>
        public bool IsCustomProperty(string id)
        {
            return ReservedProperties.Contains(id);
        }

        /// <summary>
        /// A copy of the player's table for the class (the local player's when none is given);
        /// empty when the player has none.
        /// </summary>
        public Hashtable GetCustomProperties(string className, Photon.Realtime.Player player = null)
        {
            player ??= PhotonNetwork.LocalPlayer;
            var table = new Hashtable();
            if (player?.CustomProperties != null && player.CustomProperties.TryGetValue(className, out var stored) && stored is Hashtable storedTable)
            {
                foreach (var pair in storedTable)
                {
                    table[pair.Key] = pair.Value;
                }
            }
            return table;
        }

        /// <summary>
        /// Writes the class's table into the local player's custom properties.
        /// </summary>
        public void SetCustomProperties(string className, Hashtable table)
        {
            PhotonNetwork.LocalPlayer?.SetCustomProperties(new Hashtable { { className, table } });
        }

        /// <summary>
        /// The scenarios running for the player (the local player when none is given).
        /// </summary>
        public IEnumerable<ClientScenario> GetActiveScenarios(int player = 0)
        {
            if (player == 0)
            {
                player = CGPlayerManager.GetPlayer(PhotonNetwork.LocalPlayer);
            }
            return ClientScenario.Active.Where(s => s.Player == 0 || s.Player == player).ToList();
        }
    }
}
