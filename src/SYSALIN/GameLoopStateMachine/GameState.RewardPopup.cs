using System;

namespace SYSALIN.GameLoopStateMachine
{
    public partial class GameState
    {
        /// <summary>
        /// Raised with the rewarded asset's id for each reward popup the session should show.
        /// </summary>
        public event Action<string> RewardPopupRequested;

        /// <summary>
        /// Asks the session to show the reward popup for the asset with that id.
        /// </summary>
        public void SendRewardPopup(string assetGuid)
        {
            RewardPopupRequested?.Invoke(assetGuid);
        }
    }
}
