using UnityEngine;

namespace VFX
{
    /// <summary>
    /// The fly-through effect of the authority, played around its player.
    /// </summary>
    public class Authority_Flythrough_VFXController : MonoBehaviour
    {
        public GameObject Player;
    }
}
