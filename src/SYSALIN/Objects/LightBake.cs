using UnityEngine;

namespace SYSALIN.Objects
{
    /// <summary>
    /// Marks an object whose lighting is baked in: a build box with one is one the tutorials
    /// light up.
    /// </summary>
    public class LightBake : MonoBehaviour
    {
    }
}
