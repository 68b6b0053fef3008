using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    public partial class ActOrbitTarget
    {
        /// <summary>
        /// Runs one step of orbiting the target; a new target (or one without an orbit yet) gets
        /// a fresh orbit first. False once there is nothing left to orbit, which is announced
        /// through NpcAI.OnFinishedOrbiting.
        /// </summary>
        public bool ExecuteBehaviour(OrbitObject target)
        {
            if (target == null)
            {
                Target = null;
                return false;
            }

            if (Target != target || orbitingPathData.InterestPoints == null)
            {
                TryActivateAction(target);
                GenerateNewOrbit();
            }

            Tick();
            if (IsDone())
            {
                NpcAI.NotifyFinishedOrbiting();
                return false;
            }
            return true;
        }
    }
}
