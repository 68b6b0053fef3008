using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The probe the player can send out; one at a time.
    /// </summary>
    public class ProbeController : MonoBehaviour
    {
        public static ProbeController Current;

        public void Awake()
        {
            Current = this;
        }

        /// <summary>
        /// Destroys the probe that is out, if any.
        /// </summary>
        public static void Destroy()
        {
            if (Current != null)
            {
                UnityEngine.Object.Destroy(Current.gameObject);
                Current = null;
            }
        }
    }
}
