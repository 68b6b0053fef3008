using UnityEngine;

namespace SYSALIN.Client
{
    /// <summary>
    /// A character's jetpack: the air it holds; builds a jetpack's visuals from its effects.
    /// </summary>
    public class Jetpack : MonoBehaviour
    {
        public float Air;
        public float MaxAir = 1000f;

        public void AddAir(float amount)
        {
            Air = Mathf.Min(MaxAir, Air + amount);
        }

        /// <summary>
        /// A new object under the parent holding a copy of each effect.
        /// </summary>
        public static GameObject InstantiateJetpackVisuals(VFXHandler[] handlers, Transform parent)
        {
            var visuals = new GameObject("JetpackVisuals");
            visuals.transform.SetParent(parent, false);
            if (handlers != null)
            {
                foreach (VFXHandler handler in handlers)
                {
                    if (handler != null)
                    {
                        UnityEngine.Object.Instantiate(handler.gameObject, visuals.transform);
                    }
                }
            }

            return visuals;
        }
    }
}
