using System.Collections.Generic;
using Photon.Pun;

namespace SYSALIN.Game
{
    /// <summary>
    /// The multiplayer side of the session as the scenario criteria read it: whether the game is in
    /// a room and which difficulty modifiers the room runs with.
    /// </summary>
    public partial class MultiplayerManager
    {
        public static MultiplayerManager Instance { get; } = new MultiplayerManager();

        public bool InRoom => PhotonNetwork.InRoom;

        /// <summary>
        /// The difficulty modifiers the room was set up with.
        /// </summary>
        public readonly List<DifficultyModifier> CurrentDifficultyModifiers = new List<DifficultyModifier>();
    }
}
