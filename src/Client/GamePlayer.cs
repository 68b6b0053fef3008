using System;
using SYSALIN.Space;

namespace Client
{
    /// <summary>
    /// The local player as the game follows it: the sector it is active in, where its ship is, and
    /// its ship's void jump being charged and engaged.
    /// </summary>
    public class GamePlayer
    {
        /// <summary>
        /// Raised when the player's ship starts charging a jump.
        /// </summary>
        public event Action ChargingJump;

        /// <summary>
        /// Raised when the player's ship engages a charged jump.
        /// </summary>
        public event Action EngagingJump;

        public bool IsChargingJump { get; private set; }

        /// <summary>
        /// The sector this client plays in.
        /// </summary>
        public GameSessionSector ActiveSector => GameSessionSector.ClientSector;

        /// <summary>
        /// Where the player's ship is.
        /// </summary>
        public ObjectLocation Location
        {
            get
            {
                PlayerControlledShip ship = PlayerControlledShip.LocalPlayerShip;
                return new ObjectLocation(ship != null ? ship.transform : null);
            }
        }

        /// <summary>
        /// The ship starts charging its jump; the listeners are told.
        /// </summary>
        public void StartChargingJump()
        {
            IsChargingJump = true;
            ChargingJump?.Invoke();
        }

        /// <summary>
        /// The ship engages its jump; the listeners are told.
        /// </summary>
        public void EngageJump()
        {
            IsChargingJump = false;
            EngagingJump?.Invoke();
        }
    }
}
