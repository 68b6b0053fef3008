// Stand-in for the Unity engine (UnityEngine.PhysicsSceneExtensions): the physics scene of a scene (its own one when created with LocalPhysicsMode.Physics3D).
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>Reads a scene's physics scene.</summary>
    public static class PhysicsSceneExtensions
    {
        /// <summary>A scene loaded or created with <see cref="LocalPhysicsMode.Physics3D"/> has its own physics scene; others share the default one.</summary>
        public static PhysicsScene GetPhysicsScene(this Scene scene)
        {
            if (!scene.IsValid())
            {
                throw new System.ArgumentException("Cannot get physics scene; Unity scene is invalid.", nameof(scene));
            }
            return (scene.localPhysicsMode & LocalPhysicsMode.Physics3D) != 0
                ? new PhysicsScene { handle = scene.handle }
                : Physics.defaultPhysicsScene;
        }
    }
}
