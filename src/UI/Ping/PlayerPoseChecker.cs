using System;
using SYSALIN.Game.Player;

namespace UI.Ping
{
    /// <summary>
    /// Tells the ping finders whether the local player stands in their own first-person pose, the
    /// one the camera follows, so aiming a ping makes sense: not before the player exists, and not
    /// while a menu or the inventory covers the view.
    /// </summary>
    [Serializable]
    public class PlayerPoseChecker
    {
        public bool IsAtFollowPoseTarget
        {
            get
            {
                var player = LocalPlayer.Instance;
                return player != null && !player.MenuOpen && !player.InventoryOpen;
            }
        }
    }
}
