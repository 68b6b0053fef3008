using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The local player's own camera object and the volume container its first-person view is
    /// bound to.
    /// </summary>
    public class LocalPlayerCamera : MonoBehaviour
    {
        public GameObject VolContainer;

        public void SetActive(bool active)
        {
            gameObject.SetActive(active);
        }
    }
}
