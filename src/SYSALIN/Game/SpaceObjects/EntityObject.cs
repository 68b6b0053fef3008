using UnityEngine;

namespace SYSALIN.Game.SpaceObjects
{
    /// <summary>
    /// Something in space that holds space objects and finds the one a game object belongs to.
    /// </summary>
    public interface EntityObject
    {
        /// <summary>
        /// The space object the game object belongs to, or null.
        /// </summary>
        object FindSpaceObject(GameObject gameObject);
    }
}
