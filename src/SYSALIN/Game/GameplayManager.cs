using System;
using UnityEngine;

namespace SYSALIN.Game
{
    /// <summary>
    /// The gameplay scene's manager: the local player, whether a menu is open (with its notice),
    /// the UI parent and whether the briefing is still running.
    /// </summary>
    public partial class GameplayManager : MonoBehaviour
    {
        /// <summary>
        /// How hard the game is played.
        /// </summary>
        public enum Difficulty
        {
            NORMAL,
            HARD,
            INSANE,
        }

        public Difficulty currentDifficulty = Difficulty.NORMAL;

        public static GameplayManager gameplayManager;

        public static GameplayManager Instance => gameplayManager;

        /// <summary>
        /// True once the scene's GameplayManager has woken; nodes that cache scene objects wait for it.
        /// </summary>
        public static bool HasBootStrapped => gameplayManager != null;

        /// <summary>
        /// True until the briefing has been done; the local player waits for it.
        /// </summary>
        public static bool briefingNotDone;

        /// <summary>
        /// Raised with true when a menu opens and false when it closes.
        /// </summary>
        public static event Action<bool> OnOpenOrCloseMenu;

        public SYSALIN.Game.Player.LocalPlayer localPlayer;
        public Transform UIParent;
        public bool isUiOpen;

        /// <summary>
        /// The ship the local player is on.
        /// </summary>
        public PlayerShip currentShip;

        public void Awake()
        {
            gameplayManager = this;
        }
    }
}
