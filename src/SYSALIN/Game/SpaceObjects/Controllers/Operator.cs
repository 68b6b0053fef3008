using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// The controller that operates a ship on its crew's behalf; found among the ship's
    /// controllers.
    /// </summary>
    public class Operator : MonoBehaviour
    {
    }
}
