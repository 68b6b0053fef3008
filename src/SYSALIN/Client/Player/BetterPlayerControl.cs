using System;
using Gameplay.CompositeWeapons;

namespace SYSALIN.Client.Player
{
    /// <summary>
    /// The local player's control state: its weapon slot (the weapon it fires and whether it is
    /// zoomed in), its network object, through which calls reach every client, and its networked
    /// fates (the critical-damage state).
    /// </summary>
    public static partial class BetterPlayerControl
    {
        public static readonly PlayerControl MyPlayer = new PlayerControl();

        public static readonly NetworkObject NetObject = new NetworkObject();

        public static readonly NetworkedFates GetNetworkedFates = new NetworkedFates();

        /// <summary>
        /// The local player as its controls see it.
        /// </summary>
        public partial class PlayerControl
        {
            public readonly WeaponSlot _weaponSlot = new WeaponSlot();
        }

        /// <summary>
        /// The weapon the player controls, if any, and its zoom.
        /// </summary>
        public class WeaponSlot
        {
            public CompositeWeaponModule Weapon;

            public bool IsZoomedIn { get; private set; }

            /// <summary>
            /// Flips the zoom from the state passed in (the state when the toggle was sent).
            /// </summary>
            public void ToggleZoom(bool wasZoomedIn)
            {
                IsZoomedIn = !wasZoomedIn;
            }
        }

        /// <summary>
        /// The player's object on the network.
        /// </summary>
        public class NetworkObject
        {
            public readonly NetworkEntity Entity = new NetworkEntity();
        }

        /// <summary>
        /// Sends calls to every client; in the offline room this client is the only one, so a call
        /// runs here once.
        /// </summary>
        public class NetworkEntity
        {
            public void TDispatch_SingleCall<T>(T argument, Action<T> call)
            {
                call?.Invoke(argument);
            }
        }

        /// <summary>
        /// The player's states that are kept in step over the network.
        /// </summary>
        public class NetworkedFates
        {
            public readonly CriticalDamageState CriticalDamageEvent = new CriticalDamageState();
        }

        /// <summary>
        /// Raised with true when the player enters the critical-damage state and false when it leaves.
        /// </summary>
        public class CriticalDamageState
        {
            public Action<bool> OnDamageState;
        }
    }
}
