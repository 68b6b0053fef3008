using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Game.ImpulseJumping
{
    /// <summary>
    /// Sector ids by place: a sector's index in the game mode's sector list.
    /// </summary>
    public static class SectorSystem
    {
        /// <summary>
        /// The id of the sector at the position (the client's when none holds it); -1 without a
        /// game mode.
        /// </summary>
        public static int SectorIdAt(Vector3 position)
        {
            var controller = GameModeController.Instance;
            if (controller == null)
                return -1;
            return controller.GetSectorIndex(controller.GetSectorFromPosition(position, true));
        }
    }
}
