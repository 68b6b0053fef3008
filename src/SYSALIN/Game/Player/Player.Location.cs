/*
 * Builds the player's location record on first read and seeds its sector from the cached sector.
 */
namespace SYSALIN.Game.Player
{
    public partial class Player
    {
        private PlayerLocationInformation _locationInformation;

        /// <summary>
        /// Where the player is; starts at the player's cached sector.
        /// </summary>
        public PlayerLocationInformation playerLocationInformation
        {
            get
            {
                if (_locationInformation == null)
                {
                    _locationInformation = new PlayerLocationInformation();
                    // Seeds the sector without notifying, so nothing hears a change at creation;
                    // CachedSector falls back to the client's sector while none is set.
                    _locationInformation.sector.SetNoNotify(CachedSector);
                }
                return _locationInformation;
            }
        }
    }
}
