/*
 * Answers network-role questions directly from Photon and relays interaction events. The first
 * listener registration installs a single Photon event callback. That callback forwards
 * interaction events that carry a string to DispatchInteractionEvent, which hands the name to
 * every registered listener.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Networking.Events;
using Photon.Pun;
using Photon.Realtime;
using SYSALIN.Client.Ship.Interactions;

namespace SYSALIN.Network
{
    /// <summary>
    /// Quick answers about this client's network role, and the hand-out of named interaction
    /// events (sent by NetworkEventSender) to the listeners registered here.
    /// </summary>
    public static partial class CachedNetworking
    {
        private static readonly List<InteractionEventListener> interactionEventListeners = new List<InteractionEventListener>();
        /// <summary>
        /// Created once and registered with Photon on the first AddOnInteractionEventListeners
        /// call, even if that call's listener is null; nothing here unregisters it.
        /// </summary>
        private static InteractionEventReceiver receiver;

        public static bool IsMasterClient => PhotonNetwork.IsMasterClient;

        /// <summary>
        /// Returns -1 when Photon has no local player.
        /// </summary>
        public static int LocalPlayerId => PhotonNetwork.LocalPlayer != null ? PhotonNetwork.LocalPlayer.ActorNumber : -1;

        public static void AddOnInteractionEventListeners(InteractionEventListener listener)
        {
            if (receiver == null)
            {
                receiver = new InteractionEventReceiver();
                PhotonNetwork.AddCallbackTarget(receiver);
            }

            // A listener that is already registered is not added again, so it receives each event
            // once.
            if (listener != null && !interactionEventListeners.Contains(listener))
            {
                interactionEventListeners.Add(listener);
            }
        }

        public static void RemoveOnInteractionEventListeners(InteractionEventListener listener)
        {
            interactionEventListeners.Remove(listener);
        }

        /// <summary>
        /// Passes the event name to every registered listener; each one acts only on its own name.
        /// </summary>
        public static void DispatchInteractionEvent(string triggeredEvent)
        {
            // Looping over a copy lets listeners remove themselves during dispatch without
            // breaking the loop.
            foreach (InteractionEventListener listener in interactionEventListeners.ToArray())
            {
                if (listener != null)
                {
                    listener.OnInteractionEventTriggered(triggeredEvent);
                }
            }
        }

        private class InteractionEventReceiver : IOnEventCallback
        {
            public void OnEvent(EventData photonEvent)
            {
                // Other event codes and payloads that are not strings are ignored.
                if (photonEvent.Code == (byte)NetworkEvent.InteractionEvent && photonEvent.CustomData is string triggeredEvent)
                {
                    DispatchInteractionEvent(triggeredEvent);
                }
            }
        }
    }
}
