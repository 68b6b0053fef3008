using UnityEngine;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// An action objective done within a circle, which may need a container brought to a target
    /// cell.
    /// </summary>
    [System.Serializable]
    public class ActionsCircleObjective : ActionObjective
    {
        /// <summary>
        /// True when a container must be brought to the target point.
        /// </summary>
        public bool requiresContainer;

        /// <summary>
        /// The cell the container goes to, or null while none is set.
        /// </summary>
        public ObjectiveTargetPoint targetPoint;

        /// <summary>
        /// The point, local to the objective, that its preview is seen from; zero when unset.
        /// </summary>
        public Vector3 previewOrigin;
    }
}
