using System.Collections;
using System.Collections.Generic;
using SYSALIN.Ship.Object;
using UnityEngine;
using UnityEngine.Events;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// The part of a carried container that holds its payload, such as the ammunition boxes in an
    /// ammunition crate. It tells when a payload arrives and when the payload runs empty.
    /// </summary>
    public class PayloadSocket : MonoBehaviour
    {
        /// <summary>
        /// The containers the socket holds, under one transform.
        /// </summary>
        public class ContainerGroup : IEnumerable<ResourceContainer>
        {
            public Transform transform;

            public ContainerGroup(Transform root)
            {
                transform = root;
            }

            public IEnumerator<ResourceContainer> GetEnumerator()
            {
                if (transform == null)
                    yield break;

                foreach (var container in transform.GetComponentsInChildren<ResourceContainer>(true))
                    yield return container;
            }

            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }

        /// <summary>
        /// The container carried as the socket's payload.
        /// </summary>
        public class CarryContainer
        {
            public ResourceContainer carryPayload;

            /// <summary>
            /// Lets the container fall out of the socket.
            /// </summary>
            public void Drop()
            {
                if (carryPayload != null)
                    carryPayload.transform.SetParent(null, true);
            }

            /// <summary>
            /// What is left in the container; nothing when there is none.
            /// </summary>
            public float GetPayload() => carryPayload != null ? carryPayload.Amount : 0f;
        }

        /// <summary>
        /// Where the payload containers sit; the socket itself when unset.
        /// </summary>
        public Transform containerRoot;

        /// <summary>
        /// Whether the whole carried container is used up once its payload is empty.
        /// </summary>
        public bool consumeWhenEmptied;

        public UnityEvent<ResourceContainer> PayloadAddedEvent = new UnityEvent<ResourceContainer>();
        public UnityEvent ResourceEmptiedEvent = new UnityEvent();

        public ContainerGroup ResourceContainers => new ContainerGroup(containerRoot != null ? containerRoot : transform);

        public bool CheckIfToConsume() => consumeWhenEmptied;

        public CarryContainer GetCarryContainer()
        {
            ResourceContainer first = null;
            foreach (var container in ResourceContainers)
            {
                first = container;
                break;
            }

            return new CarryContainer { carryPayload = first };
        }

        public void AddPayload(ResourceContainer container)
        {
            if (container == null)
                return;

            container.transform.SetParent(containerRoot != null ? containerRoot : transform, false);
            PayloadAddedEvent.Invoke(container);
        }

        /// <summary>
        /// Lets every payload container go from the socket.
        /// </summary>
        public void RemoveFromSocket()
        {
            foreach (var container in new List<ResourceContainer>(ResourceContainers))
                container.transform.SetParent(null, true);
        }

        public void NotifyEmptied()
        {
            ResourceEmptiedEvent.Invoke();
        }
    }
}
