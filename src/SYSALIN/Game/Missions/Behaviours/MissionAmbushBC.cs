using System;
using SYSALIN.Space;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Ambush objective: its targets spawn when a trigger fires, so their health bars are made when
    /// the behaviour starts.
    /// </summary>
    [Serializable]
    public class MissionAmbushBC : MissionBehaviour
    {
        /// <summary>
        /// Health text of a target for its label: current over maximum hit points, rounded up;
        /// empty for no target.
        /// </summary>
        public static string GetHealthBarDisplay(OrbitObject target)
        {
            if (target == null) return string.Empty;
            int current = (int)System.Math.Ceiling(InfoGraphManager.OrbitObjectCurrentHP(target));
            int max = (int)System.Math.Ceiling(InfoGraphManager.OrbitObjectMaxHP(target));
            return current + "/" + max;
        }
    }
}
