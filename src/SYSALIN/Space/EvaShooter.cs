namespace SYSALIN.Space
{
    /// <summary>
    /// A swarm drone that hunts crew members outside the ship.
    /// </summary>
    public class EvaShooter : Drone
    {
    }
}
