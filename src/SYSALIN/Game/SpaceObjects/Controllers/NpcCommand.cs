/*
 * Holds one movement order for the NPC mover: a mode, a target point and a priority.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers {
    public struct NpcCommand {
        public MovementMode mode;
        public Vector3 targetPosition;
        /// <summary>
        /// Defaults to 0. InterceptorController pauses its FSM while this is 1 or more.
        /// </summary>
        public int priority;

        public NpcCommand(MovementMode mode, Vector3 targetPosition, int priority = 0) {
            this.mode = mode;
            this.targetPosition = targetPosition;
            this.priority = priority;
        }

        public override string ToString() => $"NpcCommand {{ mode: {mode}, target: {targetPosition}, priority: {priority} }}";
    }
}
