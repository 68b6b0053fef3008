/*
 * Project asset folder paths for scenarios and mission orders, kept as constants.
 */
namespace SYSALIN.Game.Missions
{
    public static class ScenarioPaths
    {
        public const string SCENARIOS_PATH = "Assets/Resources/Scenarios";
        public const string MISSION_ORDERS_PATH = "Assets/ScriptableObjects/Mission Orders";
    }
}
