using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// The collider an NPC craft moves with on the instance that drives it; remote copies drop it.
    /// </summary>
    public class KCCNpcCollider : MonoBehaviour
    {
    }
}
