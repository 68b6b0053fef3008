/*
 * Static fan-out of weapon actions: each part registers once, and SendWeaponAction passes the
 * action type and its data to every part in registration order.
 */
using System.Collections.Generic;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// Hands the player's weapon actions to every weapon part that registered for them.
    /// </summary>
    public static class PlayerInputReciever
    {
        private static readonly List<IReceiveWeaponInput> receivers = new List<IReceiveWeaponInput>();

        public static void RegisterPlayerWeaponActionReciever(IReceiveWeaponInput receiver)
        {
            // Null receivers and receivers already registered are ignored.
            if (receiver != null && !receivers.Contains(receiver))
                receivers.Add(receiver);
        }

        public static void UnregisterPlayerWeaponActionReciever(IReceiveWeaponInput receiver)
        {
            receivers.Remove(receiver);
        }

        public static void SendWeaponAction(WeaponActionType type, object data)
        {
            // Loops over a copy, so a receiver may unregister itself or others while handling the
            // action.
            foreach (var receiver in receivers.ToArray())
                receiver.OnWeaponInput(type, data);
        }
    }
}
