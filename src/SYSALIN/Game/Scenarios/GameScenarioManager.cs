using UI.MainHUD;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// What the scenario actions reach of the running game: for now its user interface.
    /// </summary>
    public partial class GameScenarioManager
    {
        public static GameScenarioManager Instance { get; } = new GameScenarioManager();

        public ScenarioUI UI { get; } = new ScenarioUI();

        /// <summary>
        /// The parts of the user interface the scenario actions switch.
        /// </summary>
        public class ScenarioUI
        {
            /// <summary>
            /// The in-game HUD; null while none is loaded.
            /// </summary>
            public MainHUDUI MainHUD => MainHUDUI.Instance;
        }
    }
}
