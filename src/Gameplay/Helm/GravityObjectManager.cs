using System.Collections.Generic;
using Opsive.UltimateCharacterController.Game;

namespace Gameplay
{
    /// <summary>
    /// Keeps the kinematic objects that move with the ship's gravity while they are enabled, so
    /// that the gravity step can move them together.
    /// </summary>
    public static class GravityObjectManager
    {
        public static readonly List<IKinematicObject> GravityObjects = new List<IKinematicObject>();

        public static void RegisterGravityObject(IKinematicObject gravityObject)
        {
            if (gravityObject != null && !GravityObjects.Contains(gravityObject))
            {
                GravityObjects.Add(gravityObject);
            }
        }

        public static void UnregisterGravityObject(IKinematicObject gravityObject)
        {
            GravityObjects.Remove(gravityObject);
        }
    }
}
