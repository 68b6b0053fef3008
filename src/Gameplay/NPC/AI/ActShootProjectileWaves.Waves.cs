using System;
using SYSALIN.Game.SpaceObjects.Controllers;

namespace Gameplay.NPC.AI
{
    public partial class ActShootProjectileWaves
    {
        /// <summary>
        /// Seconds between two shots of a wave.
        /// </summary>
        public float ShotDelay;

        /// <summary>
        /// Whether the craft keeps facing the target while it moves, re-aiming its move each tick.
        /// </summary>
        public bool targetFacing;

        /// <summary>
        /// The move instruction that keeps the craft facing the target; none leaves the move alone.
        /// </summary>
        [NonSerialized]
        public FITowardsTarget towardsTargetInstruction;

        /// <summary>
        /// Shots fired so far.
        /// </summary>
        [NonSerialized]
        public int shotsFired;

        /// <summary>
        /// The action that takes over once the waves are fired; none ends the attack.
        /// </summary>
        [NonSerialized]
        public BaseAction nextAction;

        /// <summary>
        /// The movement controller of the AI that runs the action.
        /// </summary>
        public MovementController Mc => ai != null ? ai.MovementController : null;

        /// <summary>
        /// The shooter that fires the waves: the action's own, else the craft's.
        /// </summary>
        public NpcShooter Gun => Shooter != null ? Shooter : ai?.SpaceCraft?.ArmedSpacecraft?.NpcShooter;

        /// <summary>
        /// Hands the work over to the AI's active action: it runs from the next tick on, and this
        /// one has nothing more to do.
        /// </summary>
        public void SynchronizeActions()
        {
            if (ai != null && ai.ActiveAction != null && ai.ActiveAction != this)
            {
                ai.ActiveAction.mustUpdate = true;
                mustUpdate = false;
            }
        }
    }
}
