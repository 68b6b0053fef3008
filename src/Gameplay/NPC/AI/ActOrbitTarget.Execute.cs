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
            }

            Tick();
            if (IsDone())
            {
                NpcAI.NotifyFinishedOrbiting();
                return false;
            }
            return true;
        }

        /// <summary>
        /// True while the position lies within the orbit's reach of the target: the path's
        /// leeway, or 1.3 times the target's orbit radius before an orbit is laid.
        /// </summary>
        public bool IsInOrbitRange(UnityEngine.Vector3 position, OrbitObject target)
        {
            if (target == null)
            {
                return false;
            }
            float reach = orbitingPathData != null && orbitingPathData.PathLeeway > 0f
                ? orbitingPathData.PathLeeway
                : target.orbitRadius * 1.3f;
            return UnityEngine.Vector3.Distance(position, target.Position) <= reach;
        }
    }
}
