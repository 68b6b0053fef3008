using Gameplay.Enviroment;
using UnityEngine.UIElements;

namespace UI.Core
{
    /// <summary>
    /// Panel of the visited station's current upgrade; its helper gives the processing time a
    /// penalty leads to.
    /// </summary>
    public class CurrentUpgradeInfoVE : VisualElement
    {
        /// <summary>
        /// The first level's processing time lengthened by the penalty percent: 10 s with a 25
        /// penalty gives 12.5 s. 0 without levels.
        /// </summary>
        public static float GetProcessingTime(StationVisit.UpgradeInfo upgradeInfo, int penaltyPercent)
        {
            if (upgradeInfo == null || upgradeInfo.levels.Count == 0)
            {
                return 0f;
            }

            return upgradeInfo.levels[0].processingTime * (1f + penaltyPercent / 100f);
        }
    }
}
