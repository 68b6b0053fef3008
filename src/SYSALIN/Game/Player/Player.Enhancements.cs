using System;
using Gameplay.Enhancements;

namespace SYSALIN.Game.Player
{
    public partial class Player
    {
        /// <summary>
        /// Raised when this player activates an enhancement.
        /// </summary>
        public event Action<Enhancement> OnEnhancementActivated;

        /// <summary>
        /// Tells the listeners that the player activated the enhancement.
        /// </summary>
        public void EnhancementActivated(Enhancement enhancement)
        {
            if (enhancement != null)
                OnEnhancementActivated?.Invoke(enhancement);
        }
    }
}
