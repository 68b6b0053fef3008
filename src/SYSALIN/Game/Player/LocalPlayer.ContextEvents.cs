using System;
using System.Collections;
using SYSALIN.Network;
using SYSALIN.Objects;
using Gameplay.Carryables;
using UnityEngine;

namespace SYSALIN.Game.Player
{
    public partial class LocalPlayer
    {
        /// <summary>
        /// The carryables the local player picks up and puts down.
        /// </summary>
        public readonly CarryableHolderEvents HeldCarryables = new CarryableHolderEvents();

        public readonly PlayerInteractionEvent OnInteractionStarted = new PlayerInteractionEvent();
        public readonly PlayerInteractionEvent OnInteractionEnded = new PlayerInteractionEvent();
        public readonly PlayerInteractionEvent OnInteractionCancelled = new PlayerInteractionEvent();

        /// <summary>
        /// Calls back with the local player now, or once one exists; the wait ends with the
        /// collection.
        /// </summary>
        public static void GetLocalPlayerEvent(AutoUnsubscribeCollection listeners, Action<LocalPlayer> onLocalPlayer)
        {
            if (Instance != null)
            {
                onLocalPlayer(Instance);
                return;
            }

            Coroutine wait = CoroutineHelper.Current.RunCoroutine(WaitForLocalPlayer(onLocalPlayer));
            listeners?.Add(() =>
            {
                if (wait != null)
                    CoroutineHelper.Current.Stop(wait);
            });
        }

        private static IEnumerator WaitForLocalPlayer(Action<LocalPlayer> onLocalPlayer)
        {
            while (Instance == null)
                yield return null;
            onLocalPlayer(Instance);
        }
    }

    /// <summary>
    /// Carryables coming into and leaving a holder's hands.
    /// </summary>
    public class CarryableHolderEvents
    {
        /// <summary>
        /// Raised with the holder, the carryable and its previous carrier.
        /// </summary>
        public event Action<ICarrier, CarryableObject, ICarrier> Acquired;

        /// <summary>
        /// Raised with the holder and the carryable let go.
        /// </summary>
        public event Action<ICarrier, CarryableObject> Removed;

        public void RaiseAcquired(ICarrier holder, CarryableObject carryable, ICarrier previousCarrier) => Acquired?.Invoke(holder, carryable, previousCarrier);

        public void RaiseRemoved(ICarrier holder, CarryableObject carryable) => Removed?.Invoke(holder, carryable);
    }

    /// <summary>
    /// A moment of the player's interaction (started, ended, cancelled) that handlers follow.
    /// </summary>
    public class PlayerInteractionEvent
    {
        public event Action Raised;

        public void Raise() => Raised?.Invoke();
    }

    /// <summary>
    /// Registers handlers of the local player's events with a collection, which removes them.
    /// </summary>
    public static class LocalPlayerEventRegistration
    {
        public static void Register(this AutoUnsubscribeCollection listeners, CarryableHolderEvents holder, Action<ICarrier, CarryableObject> removed)
        {
            holder.Removed += removed;
            listeners.Add(() => holder.Removed -= removed);
        }

        public static void Register(this AutoUnsubscribeCollection listeners, CarryableHolderEvents holder, Action<ICarrier, CarryableObject, ICarrier> acquired)
        {
            holder.Acquired += acquired;
            listeners.Add(() => holder.Acquired -= acquired);
        }

        public static void Register(this AutoUnsubscribeCollection listeners, PlayerInteractionEvent interactionEvent, Action handler)
        {
            interactionEvent.Raised += handler;
            listeners.Add(() => interactionEvent.Raised -= handler);
        }
    }
}
