using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Gameplay.SpacePlatforms
{
    /// <summary>
    /// The scenes the game runs side by side: the main scene and each platform's physics
    /// simulation scene, and the blending of network poses into the local ones.
    /// </summary>
    public class MultiSceneManager
    {
        /// <summary>
        /// Steps the physics of the simulation scenes it was last told about.
        /// </summary>
        public class PhysicsSimulation
        {
            public readonly List<Scene> SimulatedScenes = new List<Scene>();

            /// <summary>
            /// Takes up the current list of simulation scenes.
            /// </summary>
            public void UpdatePhysicsSimulationScenes()
            {
                SimulatedScenes.Clear();
                SimulatedScenes.AddRange(AllScenes);
            }
        }

        public static readonly MultiSceneManager INSTANCE = new MultiSceneManager();

        /// <summary>
        /// Every simulation scene made by a platform and not yet destroyed.
        /// </summary>
        public static readonly List<Scene> AllScenes = new List<Scene>();

        public readonly PhysicsSimulation FSim = new PhysicsSimulation();

        /// <summary>
        /// The received position moved on by one step, met halfway by the local one.
        /// </summary>
        public static Vector3 Virtual_PingWrapper(Vector3 received, Vector3 local, Vector3 step)
        {
            return Vector3.Lerp(local, received + step, 0.5f);
        }

        /// <summary>
        /// The received rotation turned on by one step of angular velocity (radians), met halfway
        /// by the local one.
        /// </summary>
        public static Quaternion Virtual_PingWrapper(Quaternion received, Quaternion local, Vector3 angularStep)
        {
            Quaternion extrapolated = Quaternion.Euler(angularStep * Mathf.Rad2Deg) * received;
            return Quaternion.Slerp(local, extrapolated, 0.5f);
        }
    }
}
