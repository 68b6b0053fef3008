namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The game's shared systems: its event manager.
    /// </summary>
    public static class GameSystem
    {
        public static readonly GameEventManager EventManager = new GameEventManager();
    }
}
