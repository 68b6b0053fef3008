using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// Marks an orbit object as a star, the centre of a system, and holds the handler of that
    /// system.
    /// </summary>
    public class StarLogic : MonoBehaviour
    {
        public StarSystemHandler SystemHandler;
    }
}
