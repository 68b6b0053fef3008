namespace SYSALIN.Game.Scenarios
{
    public partial class GameScenarioManager
    {
        public ScenarioSimulation Simulation { get; } = new ScenarioSimulation();

        /// <summary>
        /// What the scenario knows of the simulation: the wreck its story takes place on.
        /// </summary>
        public class ScenarioSimulation
        {
            public int CurrentStoryWreckId { get; set; }

            public int GetCurrentStoryWreckId()
            {
                return CurrentStoryWreckId;
            }
        }
    }
}
