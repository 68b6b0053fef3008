namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// The priorities a movement command (NpcCommand.priority) is given: patrols run at the default
    /// 0, attacks at 1 and investigations at 5.
    /// </summary>
    public static class CommandPriority
    {
        public const int Patrol = 0;
        public const int Attack = 1;
        public const int Investigate = 5;
    }
}
