using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The stats of a player that the game states follow: whether the player is in a game, and
    /// the repair cards it has repaired in total.
    /// </summary>
    public class PlayerStatsComponent : MonoBehaviour
    {
        public EventVariable<bool> IsPlaying = new EventVariable<bool>();

        public EventVariable<int> RepairTrackingTotal = new EventVariable<int>();
    }
}
