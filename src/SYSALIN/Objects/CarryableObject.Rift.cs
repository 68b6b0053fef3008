using UnityEngine;

namespace SYSALIN.Objects
{
    public partial class CarryableObject
    {
        /// <summary>
        /// A void rift takes the object: it leaves whoever carries it and is destroyed.
        /// </summary>
        public void OnRiftGrab()
        {
            ReleaseFromCarrier();
            TriggerDestroyEffects();
            Destroy(gameObject);
        }
    }
}
