using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Common base for movement actions, holding the movement controller and the transform being
    /// moved.
    /// </summary>
    [Serializable]
    public abstract class ActBaseMove : BaseAction
    {
        public MovementController MC;
        public Transform          Transform;

        /// <summary>
        /// The instructions the action gives, in the order given: the first has the most weight.
        /// </summary>
        [NonSerialized]
        public List<FlightInstruction> instructionData = new List<FlightInstruction>();

        /// <summary>
        /// What became of each instruction handled in the last tick.
        /// </summary>
        [NonSerialized]
        public Dictionary<FlightInstruction, StateBehaviourRunStatus> instructionsStatuses = new Dictionary<FlightInstruction, StateBehaviourRunStatus>();

        /// <summary>
        /// Set when the action steers the speed direction itself this tick.
        /// </summary>
        [NonSerialized]
        public bool overrideSpeedDirection;

        [NonSerialized]
        private readonly List<FlightInstruction> _nextInstructions = new List<FlightInstruction>();

        /// <summary>
        /// The controller that flies the NPC: the action's own, else the AI's.
        /// </summary>
        public MovementController Controller => MC ?? ai?.MovementController;

        /// <summary>
        /// Where the moved object is now.
        /// </summary>
        public Vector3 CurrentPosition
        {
            get
            {
                if (Transform != null)
                {
                    return Transform.position;
                }
                if (Controller != null && Controller.Transform != null)
                {
                    return Controller.Position;
                }
                return ai != null ? ai.transform.position : Vector3.zero;
            }
        }

        /// <summary>
        /// Picks up to count instructions to handle this tick, in the order they were given, each
        /// once.
        /// </summary>
        public void SortNextInstructions(int count)
        {
            _nextInstructions.Clear();
            foreach (FlightInstruction instruction in instructionData)
            {
                if (_nextInstructions.Count >= count)
                {
                    break;
                }
                if (instruction != null && !_nextInstructions.Contains(instruction))
                {
                    _nextInstructions.Add(instruction);
                }
            }
        }

        /// <summary>
        /// Hands the first picked instruction to the movement controller; the others wait. Without a
        /// controller nothing can be flown and every picked instruction fails.
        /// </summary>
        public void ProcessNextInstructions()
        {
            MovementController controller = Controller;
            for (int i = 0; i < _nextInstructions.Count; i++)
            {
                FlightInstruction instruction = _nextInstructions[i];
                if (controller == null)
                {
                    instructionsStatuses[instruction] = StateBehaviourRunStatus.Failure;
                }
                else if (i == 0)
                {
                    controller.SetInstruction(instruction);
                    instructionsStatuses[instruction] = StateBehaviourRunStatus.Success;
                }
                else
                {
                    instructionsStatuses[instruction] = StateBehaviourRunStatus.Running;
                }
            }
        }

        /// <summary>
        /// Gives a single instruction for this tick in place of the earlier ones.
        /// </summary>
        public void FlyBy(FlightInstruction instruction)
        {
            instructionsStatuses.Clear();
            instructionData.Clear();
            instructionData.Add(instruction);
            SortNextInstructions(1);
            ProcessNextInstructions();
        }
    }
}
