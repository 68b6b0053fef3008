using SYSALIN.Client.PlayerData;

namespace SYSALIN.Client.Player
{
    /// <summary>
    /// Applies cosmetic parts and the projection color to a player character.
    /// </summary>
    public interface IPlayerControl
    {
        /// <summary>
        /// Applies the part; returns true when it was applied directly, false when it was not
        /// (a null part or one this character does not apply itself).
        /// </summary>
        bool SynPlayerPart(object part, bool isVisible = true);

        void SynPlayerColor(ProjectionColorCosmetic color);
    }
}
