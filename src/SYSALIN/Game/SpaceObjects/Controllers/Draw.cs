using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// Debug drawing of the controllers.
    /// </summary>
    public static class Draw
    {
        public static void Line(Vector3 from, Vector3 to, Color color)
        {
            Debug.DrawLine(from, to, color);
        }
    }
}
