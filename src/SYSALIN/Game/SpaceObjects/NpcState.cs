namespace SYSALIN.Game.SpaceObjects
{
    /// <summary>
    /// Where an NPC object is in its life: waiting to spawn, active, or switched off.
    /// </summary>
    public enum NpcState
    {
        Disabled,
        SpawnQueued,
        Active,
    }
}
