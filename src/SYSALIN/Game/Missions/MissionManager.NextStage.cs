using System;
using System.Collections;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// MissionManager's requests for the next mission stage.
    /// </summary>
    public partial class MissionManager
    {
        public event Action NextMissionStageRequested;

        public IEnumerator RequestNextMissionStage()
        {
            NextMissionStageRequested?.Invoke();
            yield break;
        }
    }
}
