namespace SYSALIN.Space
{
    /// <summary>
    /// The swarm's answer when its target selector locks onto something: the whole swarm goes
    /// after that one target alone.
    /// </summary>
    public partial class Swarm
    {
        /// <summary>
        /// Keeps the first of the swarm's hostiles and drops the rest.
        /// </summary>
        public void RemoveAllButFirstTarget()
        {
            while (_hostiles.Count > 1)
            {
                RemoveHostile(_hostiles[_hostiles.Count - 1]);
            }
        }

        /// <summary>
        /// Turns the swarm and all its drones on the acquired target.
        /// </summary>
        public void onTargetAcquired(OrbitObject target)
        {
            if (target != null)
            {
                SetAggressiveTowards(target);
            }
        }
    }
}
