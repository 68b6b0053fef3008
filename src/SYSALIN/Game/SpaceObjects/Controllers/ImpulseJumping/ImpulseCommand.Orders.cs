using SYSALIN.Client.Utils;
using SYSALIN.Space;
using SYSALIN.Game.Scenarios.Actions;

namespace SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping
{
    /// <summary>
    /// The command as the scenario actions fill it in, and whether a jumper can take it now.
    /// </summary>
    public partial struct ImpulseCommand
    {
        /// <summary>
        /// Jump at once on taking the command, from where the ship is, without the charge wait.
        /// </summary>
        public bool SkipChargeState;

        public void SetGoal(ImpulseGoal newGoal)
        {
            goal = newGoal;
        }

        public int m_jumpPointPriority
        {
            get => moveToJumpPointPriority;
            set => moveToJumpPointPriority = value;
        }

        public PositioningConfig m_positioningConfig
        {
            get => positioningConfig;
            set => positioningConfig = value;
        }

        public GameSessionSector m_targetSector
        {
            get => targetSector;
            set => targetSector = value;
        }

        public ArrivalPositioning m_arrivalPositioning
        {
            get => arrivalPositioning;
            set => arrivalPositioning = value;
        }

        /// <summary>
        /// The live object the command targets; setting it makes the target reference point at
        /// that one object.
        /// </summary>
        public OrbitObject m_targetOrbit
        {
            get => targetOrbitObject != null ? targetOrbitObject.Dereference() : null;
            set => targetOrbitObject = new CsObjectReference(value);
        }

        /// <summary>
        /// True when the jumper can take the command now: it has a mover, is not in the middle of
        /// a jump, and the command has a goal.
        /// </summary>
        public bool CanStart(NpcImpulseJumper jumper)
        {
            return jumper != null && !jumper._noNPCMover && jumper.state.stateType != StateType.InImpulse && goal != ImpulseGoal.None;
        }
    }
}
