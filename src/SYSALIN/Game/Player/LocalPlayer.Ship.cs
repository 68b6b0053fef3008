using SYSALIN.Space;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Finding the players' ship from one of its crafts.
    /// </summary>
    public partial class LocalPlayer
    {
        /// <summary>
        /// The player ship the craft is, or is part of; null when it belongs to none.
        /// </summary>
        public static PlayerControlledShip GetPlayerShip(SpaceCraft spaceCraft)
        {
            if (spaceCraft == null)
            {
                return null;
            }
            return spaceCraft as PlayerControlledShip ?? spaceCraft.GetComponentInParent<PlayerControlledShip>();
        }
    }
}
