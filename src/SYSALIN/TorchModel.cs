using UnityEngine;

namespace SYSALIN
{
    /// <summary>
    /// The model of a torch with its lights.
    /// </summary>
    public class TorchModel : MonoBehaviour
    {
        /// <summary>
        /// Whether the torch's lights shine.
        /// </summary>
        public bool LocalGlobalLightEnabled
        {
            get
            {
                foreach (Light light in GetComponentsInChildren<Light>(true))
                {
                    if (light.enabled)
                    {
                        return true;
                    }
                }

                return false;
            }
            set
            {
                foreach (Light light in GetComponentsInChildren<Light>(true))
                {
                    light.enabled = value;
                }
            }
        }
    }
}
