using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Client.Ship
{
    /// <summary>
    /// The local ship hull's scene services: the parent that world-space UI panels move under, and
    /// the descriptors of the hull's objects by id.
    /// </summary>
    public partial class HullManager : MonoBehaviour
    {
        /// <summary>
        /// Descriptors of the hull's objects, by object id.
        /// </summary>
        public class DescriptorCollection
        {
            public readonly Dictionary<object, object> Descriptors = new Dictionary<object, object>();

            public void Set(object id, object descriptor)
            {
                Descriptors[id] = descriptor;
            }

            /// <summary>
            /// The descriptor of the object when it is of type T; null otherwise.
            /// </summary>
            public T Get<T>(object id) where T : class
            {
                return id != null && Descriptors.TryGetValue(id, out var descriptor) ? descriptor as T : null;
            }
        }

        /// <summary>
        /// The hull's world: its object descriptors.
        /// </summary>
        public partial class HullWorldSpace
        {
            public readonly DescriptorCollection SpaceObjectCollection = new DescriptorCollection();
        }

        public static HullManager Instance { get; private set; }

        /// <summary>
        /// Parent of the terminals' world-space UI panels while they are open.
        /// </summary>
        [SerializeField] public Transform UiParent;

        public readonly HullWorldSpace WorldSpace = new HullWorldSpace();

        public void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }

            if (UiParent == null)
            {
                UiParent = transform;
            }
        }

        public void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }
    }
}
