using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Props
{
    /// <summary>
    /// A prop placed in space; the objects under it are its parts, not objects of their own.
    /// </summary>
    public class PropController : MonoBehaviour
    {
    }
}
