namespace SYSALIN.Space
{
    /// <summary>
    /// A swarm drone that was destroyed, as its swarm remembers it until the swarm regroups.
    /// </summary>
    public class DestroyedDrone
    {
        public DestroyedDrone(Drone drone)
        {
            Drone = drone;
            IsDestroyed = true;
        }

        public Drone Drone { get; }

        /// <summary>
        /// Cleared when the swarm has dealt with the loss.
        /// </summary>
        public bool IsDestroyed { get; set; }
    }
}
