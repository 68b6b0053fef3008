using UnityEngine;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// An objective carried out at a place in the world; it can be shown by a world indicator
    /// whose radius stands for the objective's area.
    /// </summary>
    [System.Serializable]
    public partial class ActionObjective : Objective
    {
        /// <summary>
        /// Where the objective takes place.
        /// </summary>
        public Transform transform;

        /// <summary>
        /// The marker shown in the world for this objective, or null.
        /// </summary>
        public GameObject worldIndicator;

        /// <summary>
        /// When set and an indicator exists, the objective is placed at its indicator.
        /// </summary>
        public bool useIndicatorRadius;
    }
}
