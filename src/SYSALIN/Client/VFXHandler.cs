using UnityEngine;

namespace SYSALIN.Client
{
    /// <summary>
    /// One named visual effect of a cosmetic, such as a jetpack's trails.
    /// </summary>
    public class VFXHandler : MonoBehaviour
    {
        [SerializeField]
        public string _name;
    }
}
