namespace SYSALIN.Space
{
    public partial class SpaceCraft
    {
        /// <summary>
        /// The craft's rigidbody.
        /// </summary>
        public UnityEngine.Rigidbody rigidBody => GetComponent<UnityEngine.Rigidbody>();

        /// <summary>
        /// The craft's transform.
        /// </summary>
        public UnityEngine.Transform CachedTransform => transform;
    }
}
