using System;

/// <summary>
/// What the game loop tells the client about the running game.
/// </summary>
public static partial class GameLoopManager
{
    public static readonly SYSALIN.Client.GameInformation GameInformation = new SYSALIN.Client.GameInformation();
}

namespace SYSALIN.Client
{
    /// <summary>
    /// The running game's time multiplier: how much faster than normal the game runs.
    /// </summary>
    public class GameInformation
    {
        public float _timeMultiplier = 1f;

        /// <summary>
        /// Raised whenever the time multiplier changes.
        /// </summary>
        public event Action TimeMultiplierChanged;

        public float TimeMultiplier
        {
            get => _timeMultiplier;
            set
            {
                if (_timeMultiplier == value)
                {
                    return;
                }

                _timeMultiplier = value;
                TimeMultiplierChanged?.Invoke();
            }
        }
    }
}
