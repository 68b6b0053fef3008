using System;
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Client.Player.Interactions.Build
{
    /// <summary>
    /// An item in the world as the network sees it: the component it stands for, a unique id that
    /// streams carry, its traits and its stack. Each view lists itself in
    /// <see cref="LocalRPCToGlobalRefs.ItemViews"/> until it is destroyed.
    /// </summary>
    public class ItemView
    {
        public readonly HashSet<Type> Traits = new HashSet<Type>();

        public ItemView(Component component, int count = 1)
        {
            Component = component;
            SerializedUniqueID = Guid.NewGuid().ToString("N");
            Item = new ItemStack(this, count);
            LocalRPCToGlobalRefs.ItemViews.Add(this);
        }

        public Component Component { get; }

        public Type ReferenceType => Component != null ? Component.GetType() : null;

        public Transform Transform => Component != null ? Component.transform : null;

        public ItemStack Item { get; }

        public string SerializedUniqueID { get; }

        public bool IsDestroyed { get; private set; }

        /// <summary>
        /// The id of the item's network view, or 0 when it has none.
        /// </summary>
        public int ViewID
        {
            get
            {
                PhotonView view = Component != null ? Component.GetComponent<PhotonView>() : null;
                return view != null ? view.ViewID : 0;
            }
        }

        /// <summary>
        /// The id a stream carries for this view; <see cref="SerializedUniqueID"/> finds it again.
        /// </summary>
        public string Serialize()
        {
            return SerializedUniqueID;
        }

        public void SetTrait<T>()
        {
            Traits.Add(typeof(T));
        }

        public bool HasTrait<T>()
        {
            return Traits.Contains(typeof(T));
        }

        /// <summary>
        /// Destroys the item everywhere: through the network when its view is networked, else here.
        /// </summary>
        public void NetworkDestroy()
        {
            if (IsDestroyed)
            {
                return;
            }

            IsDestroyed = true;
            LocalRPCToGlobalRefs.ItemViews.Remove(this);
            if (Component == null)
            {
                return;
            }

            PhotonView view = Component.GetComponent<PhotonView>();
            if (view != null && view.ViewID != 0 && view.IsMine)
            {
                PhotonNetwork.Destroy(Component.gameObject);
            }
            else
            {
                UnityEngine.Object.Destroy(Component.gameObject);
            }
        }

        /// <summary>
        /// How many of the item the view holds; taking the last one destroys the item.
        /// </summary>
        public class ItemStack
        {
            private readonly ItemView _view;

            public ItemStack(ItemView view, int count)
            {
                _view = view;
                Count = count;
            }

            public int Count { get; private set; }

            /// <summary>
            /// Takes up to the amount and returns how many were taken.
            /// </summary>
            public int Take(int amount)
            {
                int taken = System.Math.Max(0, System.Math.Min(amount, Count));
                Count -= taken;
                if (Count == 0)
                {
                    _view.NetworkDestroy();
                }

                return taken;
            }
        }
    }
}
