using System;
using Gameplay.Carryables;
using SYSALIN.Objects;
using SYSALIN.Ship.Modules;
using UnityEngine;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// A socket as a weapon's ammunition slot and as the end of an attractor's pull: what it
    /// takes, where held objects sit, and taking over an object locked into it.
    /// </summary>
    public partial class CarryablesSocket
    {
        /// <summary>
        /// The kinds of carryable the socket takes.
        /// </summary>
        public CarryableCategory AllowedCategories;

        /// <summary>
        /// The provider the socket belongs to, and the point a held object sits at.
        /// </summary>
        public CarryablesSocketProvider CarryablesSocketProvider;
        public Transform SocketAttachmentTransform;

        /// <summary>
        /// The socket's own tags, and the tag conditions a carryable must meet to be pulled in.
        /// </summary>
        public Gameplay.Tags.CsTag[] CarryableTags;
        public CarryableTagConditions acceptingCarryableTags = new CarryableTagConditions();

        private Action<ICarrier> _postRemove;
        private bool _forwardsPostRemove;

        /// <summary>
        /// Raised as the socket acquires a carryable.
        /// </summary>
        public event Action<ICarrier, CarryableObject, ICarrier> OnPreAcquiredCarryable
        {
            add => OnAcquireCarryable += value;
            remove => OnAcquireCarryable -= value;
        }

        /// <summary>
        /// Raised with the new carrier once a carryable has left the socket.
        /// </summary>
        public event Action<ICarrier> OnPostRemoveCarryable
        {
            add
            {
                if (_forwardsPostRemove == false)
                {
                    _forwardsPostRemove = true;
                    OnRemoveCarryable += ForwardPostRemove;
                }
                _postRemove += value;
            }
            remove => _postRemove -= value;
        }

        private void ForwardPostRemove(ICarrier carrier, CarryableObject carryable)
        {
            _postRemove?.Invoke(carrier);
        }

        /// <summary>
        /// Takes in the carryable that was locked into the socket, if one waits under it.
        /// </summary>
        public void HandleCarryableHandoff()
        {
            foreach (var carryable in GetComponentsInChildren<CarryableObject>())
            {
                if (carryable != Payload && carryable.IsLocked)
                {
                    TryInsertCarryable(carryable);
                    return;
                }
            }
        }
    }
}
