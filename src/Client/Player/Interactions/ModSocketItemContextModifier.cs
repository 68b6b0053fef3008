/*
 * Extends the socket modifier for sockets that also carry a ModSocket. It refreshes on the
 * ModSocket's own change event, and while a carryable sits in the socket it also listens to that
 * carryable's change publisher.
 */
using SYSALIN.Ship.Hull;
using Gameplay.CompositeWeapons;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Client.Player.Interactions
{
    [Serializable]
    public class ModSocketItemContextModifier : SocketItemContextModifier
    {
        public ModSocket modSocket;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Init(GameObject go)
        {
            // Read before base.Init so the ModSocket is already known when base.Init subscribes
            // the acquire and remove handlers.
            this.modSocket = go.GetComponent<ModSocket>();
            base.Init(go);
            if (this.modSocket != null)
            {
                this.modSocket.OnChanged += this.OnChanged;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnChanged()
        {
            this.DataChanged?.Invoke();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnAcquireCarryable(Gameplay.Carryables.ICarrier carrier, SYSALIN.Objects.CarryableObject carryable, Gameplay.Carryables.ICarrier previousCarrier)
        {
            this.DataChanged?.Invoke();
            // Subscribes only when there is a ModSocket and the carryable publishes changes.
            // Removal below undoes it, so a carryable that has left the socket no longer triggers
            // refreshes.
            if (this.modSocket != null && carryable.TryGetComponent<IChangedEventPublisher>(out var publisher))
            {
                publisher.OnChanged += this.OnChanged;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnRemoveCarryable(Gameplay.Carryables.ICarrier carrier, SYSALIN.Objects.CarryableObject carryable)
        {
            // Raised before unsubscribing so the view also updates for the removal itself.
            this.DataChanged?.Invoke();
            if (this.modSocket != null && carryable.TryGetComponent<IChangedEventPublisher>(out var publisher))
            {
                publisher.OnChanged -= this.OnChanged;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnChanged(StatMod obj)
        {
            this.DataChanged?.Invoke();
        }
    }
}
