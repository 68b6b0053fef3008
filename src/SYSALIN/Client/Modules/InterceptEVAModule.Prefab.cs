using UnityEngine;

namespace SYSALIN.Client.Modules
{
    public partial class InterceptEVAModule
    {
        /// <summary>
        /// The object that carries the module in the scene, copied where the intercept controller
        /// places it.
        /// </summary>
        [SerializeField]
        public GameObject gameObject;
    }
}
