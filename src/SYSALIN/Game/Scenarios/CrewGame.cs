using System.Collections.Generic;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// The crew's game: its session (loadout, sector, objectives, encounters) and how it was
    /// started.
    /// </summary>
    public partial class CrewGame
    {
        /// <summary>
        /// The objectives met in the world and the sector each is met in.
        /// </summary>
        public class EncounterRegistry
        {
            public readonly Dictionary<Objective, GameSessionSector> Encounters = new Dictionary<Objective, GameSessionSector>();

            public void AddEncounter(Objective objective, GameSessionSector sector)
            {
                Encounters[objective] = sector;
            }

            public void RemoveEncounter(Objective objective)
            {
                Encounters.Remove(objective);
            }
        }

        /// <summary>
        /// The running session of the crew.
        /// </summary>
        public partial class CrewSession
        {
            public PlayerLoadout playerLoadout;
            public readonly SessionProvider.SectorContext ContextSector = new SessionProvider.SectorContext();
            public readonly EncounterRegistry WorldEncounter = new EncounterRegistry();
            public readonly List<Objective> Objectives = new List<Objective>();

            /// <summary>
            /// Takes the objective out of the session; the reason is kept with the last removal.
            /// </summary>
            public void RemoveObjective(Objective objective, int reason)
            {
                Objectives.Remove(objective);
                LastRemovalReason = reason;
            }

            public int LastRemovalReason;

            /// <summary>
            /// Gives the objective the session's sector as its staging sector.
            /// </summary>
            public void AssignStagingSector(Objective objective)
            {
                var staging = ContextSector.Sector ?? GameSessionSectorManager.Instance.CurrentSector;
                if (objective.ObjectiveSectors == null)
                {
                    objective.ObjectiveSectors = new List<GameSessionSector>();
                }
                if (objective.ObjectiveSectors.Count == 0)
                {
                    objective.ObjectiveSectors.Add(staging);
                }
                else
                {
                    objective.ObjectiveSectors[0] = staging;
                }
            }
        }

        /// <summary>
        /// What the game was started with.
        /// </summary>
        public class CrewGameManager
        {
            public GameStartupConfiguration GameStartupConfiguration = new GameStartupConfiguration();
        }

        public static CrewGame _instance;

        public static CrewGame Instance => _instance ??= new CrewGame();

        public readonly CrewSession Session = new CrewSession();
        public readonly CrewGameManager GameManager = new CrewGameManager();
    }
}
