using UnityEngine;

namespace SYSALIN.Game.Missions
{
    public abstract partial class MissionBehaviour
    {
        /// <summary>
        /// The behaviour's on-screen counter; null until set up.
        /// </summary>
        [System.NonSerialized] public UICountTrack MissionUICounter;

        /// <summary>
        /// Makes the behaviour's counter when it has none.
        /// </summary>
        public void SetupUI()
        {
            if (MissionUICounter != null)
                return;
            var counterObject = new GameObject($"{GetType().Name} counter");
            MissionUICounter = counterObject.AddComponent<UICountTrack>();
            MissionUICounter.UIGO = counterObject;
        }
    }
}
