using SYSALIN.Space;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The spacecraft the local player is aboard.
    /// </summary>
    public partial class LocalPlayer
    {
        /// <summary>
        /// The spacecraft the local player is aboard; null while it is on none.
        /// </summary>
        public SpaceCraft AttachedSpacecraft => CurrentShip;
    }
}
