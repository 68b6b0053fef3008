using System;

namespace Code.Gameplay
{
    public partial class Sector
    {
        /// <summary>
        /// The running session's copy of this sector while a session has it in play; null otherwise.
        /// </summary>
        [NonSerialized] public GameSessionSector GameSessionSector;
    }
}
