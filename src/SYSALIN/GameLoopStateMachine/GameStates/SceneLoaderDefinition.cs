/*
 * Serializable settings for loading one scene: name, build index, activation, unload flag and
 * local physics mode, exposed through read-only getters.
 */
using SYSALIN.Space;
using Sirenix.OdinInspector;
using System;
using UnityEngine.SceneManagement;

namespace SYSALIN.GameLoopStateMachine.GameStates
{
    [Serializable]
    public class SceneLoaderDefinition
    {
        public string sceneName;
        public bool makeActive;
        public bool unloadOnExit;
        public int buildIndex;
        public LocalPhysicsMode physicsMode;

        public int Index => buildIndex;
        public string SceneName => sceneName;
        public bool IsMakeActive => makeActive;
        /// <summary>
        /// IsInGroupZero simply returns the unloadOnExit flag; there is no separate field for it.
        /// </summary>
        public bool IsInGroupZero => unloadOnExit;
        public LocalPhysicsMode PhysicsMode => physicsMode;
        /// <summary>
        /// Builds a new SceneReference from the scene name on every read.
        /// </summary>
        public SceneReference Reference => new SceneReference(sceneName);
    }
}
