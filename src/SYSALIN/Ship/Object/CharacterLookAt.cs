using UnityEngine;

namespace SYSALIN.Ship.Object
{
    /// <summary>
    /// Where a character looks from and how far its look reaches.
    /// </summary>
    public class CharacterLookAt : MonoBehaviour
    {
        /// <summary>
        /// How far the look reaches from its origin.
        /// </summary>
        public class LookSource
        {
            public float MaxLookDepth = Mathf.Infinity;
        }

        /// <summary>
        /// The point the look starts from; this object's transform when unset.
        /// </summary>
        [SerializeField] private Transform lookOrigin;
        private readonly LookSource lookSource = new LookSource();

        public Transform LookOrigin
        {
            get => lookOrigin != null ? lookOrigin : transform;
            set => lookOrigin = value;
        }

        public LookSource GetLookSource()
        {
            return lookSource;
        }
    }
}
