using System;
using Gameplay.Utilities;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// Hands the level data to the NPCs once it arrives: the level and its stats.
    /// </summary>
    public static class LevelLogisticContainer
    {
        public static event Action<int, LevelStatCollection> NPCServiceSpawner;

        public static void LevelDataArrived(int level, LevelStatCollection stats)
        {
            NPCServiceSpawner?.Invoke(level, stats);
        }
    }
}
