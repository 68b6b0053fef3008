using System;
using ToolClasses;

namespace SYSALIN.Game
{
    /// <summary>
    /// Starts the level when the game is entered: counts the levels started this run and tells
    /// listeners.
    /// </summary>
    public class LevelManager : Singleton<LevelManager>
    {
        public event Action OnLevelStarted;

        public bool IsLevelStarted { get; private set; }
        public int LevelsStarted { get; private set; }

        public void StartLevel()
        {
            IsLevelStarted = true;
            LevelsStarted++;
            OnLevelStarted?.Invoke();
        }
    }
}
