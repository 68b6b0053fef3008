namespace SYSALIN.Game.SpaceObjects
{
    /// <summary>
    /// What a drone is doing: flying with its swarm, or engaging a target.
    /// </summary>
    public enum DroneState
    {
        Idle,
        Engaged,
    }
}
