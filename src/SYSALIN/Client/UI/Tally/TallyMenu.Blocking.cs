using System;

namespace SYSALIN.Client.UI.Tally
{
    public partial class TallyMenu
    {
        /// <summary>
        /// Raised when a player is blocked or unblocked from the tally's team panel.
        /// </summary>
        public event Action<Photon.Realtime.Player, bool> OnBlockingChanged;

        public void SetBlocking(Photon.Realtime.Player player, bool blocked)
        {
            OnBlockingChanged?.Invoke(player, blocked);
        }
    }
}
