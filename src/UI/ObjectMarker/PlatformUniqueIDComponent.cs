using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// Gives its object a unique id on the platform; a marker datum without an id takes it.
    /// </summary>
    public class PlatformUniqueIDComponent : MonoBehaviour
    {
        public int UID;
    }
}
