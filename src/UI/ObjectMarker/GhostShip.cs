using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// A ghost ship in a sector; Investigated is set once it has been looked into, and cleared so
    /// its marker counts it as new again.
    /// </summary>
    public class GhostShip : MonoBehaviour
    {
        public bool Investigated;
    }
}
