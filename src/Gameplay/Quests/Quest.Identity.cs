using SYSALIN.Game.Scenarios;

namespace Gameplay.Quests
{
    public partial class Quest
    {
        /// <summary>
        /// The quest's asset id as text.
        /// </summary>
        string IScenario.Guid => assetGuid.ToString();
    }
}
