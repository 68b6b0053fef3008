/*
 * Serves as the base for game-loop states: it registers each instance with GameStateMachine on
 * Awake and ties additive scene loading to the state hooks. Entering loads each scene in
 * scenesToLoadOnEnter that is not yet recorded, and exiting unloads every recorded group-zero
 * scene. LoadedScenes is one static set shared by all states, so a scene one state loaded counts
 * as loaded for every other. Entries are added when a load completes and removed as soon as an
 * unload is requested.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cinemachine;
using ExitGames.Client.Photon;
using Photon.Pun;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Serialization;
using UnityEngine.Windows;
using RSG;
using Sirenix.Serialization;
using SYSALIN.Ship;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using SYSALIN.Client;
using SYSALIN.Game;
using Code.UI;
using Debug = System.Diagnostics.Debug;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace SYSALIN.GameLoopStateMachine.GameStates
{
    public abstract class GSBase : MonoBehaviourPunCallbacks, IState
    {
        public static readonly ISet<SceneLoaderDefinition> LoadedScenes = new HashSet<SceneLoaderDefinition>();
        [SerializeField] public List<SceneLoaderDefinition> scenesToLoadOnEnter = new List<SceneLoaderDefinition>();
        public abstract void UpdateState();

        /// <summary>
        /// Determines whether this instance is loaded the specified buildIndex.
        /// </summary>
        /// <returns><c>true</c> if this instance is loaded the specified buildIndex; otherwise, <c>false</c>.</returns>
        /// <param name="buildIndex">Build index.</param>
        public static bool IsSceneLoaded(int buildIndex)
        {
            // Scans the whole set linearly and returns true when at least one recorded definition
            // has this build index.
            List<SceneLoaderDefinition> scenes = LoadedScenes.Where(s => (s.Index == buildIndex)).ToList();
            return scenes.Count > 0;
        }

        /// <summary>
        /// Determines whether this instance is loaded the specified sceneName.
        /// </summary>
        /// <returns><c>true</c> if this instance is loaded the specified sceneName; otherwise, <c>false</c>.</returns>
        /// <param name="sceneName">Scene name.</param>
        public static bool IsSceneLoaded(string sceneName)
        {
            List<SceneLoaderDefinition> scenes = LoadedScenes.Where(s => (s.SceneName == sceneName)).ToList();
            return scenes.Count > 0;
        }

        /// <summary>
        /// Each state registers itself with the machine of its scene.
        /// </summary>
        public virtual void Awake()
        {
            // Runs in Awake so the machine's Start, which enters startState, finds the states
            // registered. Subclasses that override Awake must call base to stay registered.
            GameStateMachine.Instance.RegisterState(this);
        }

        public virtual void OnEnter(IState previousState)
        {
            HandleScenesOnEnter();
        }

        public virtual void OnExit(IState nextState)
        {
            HandleScenesOnExit();
        }

        public virtual void OnInit()
        {
        }

        public bool AreAllScenesLoaded()
        {
            // A null or empty list means the state needs no scenes, so it reports loaded at once.
            if (scenesToLoadOnEnter == null || scenesToLoadOnEnter.Count <= 0) return true;
            return scenesToLoadOnEnter.All(sceneLoaderDefinition => IsSceneLoaded(sceneLoaderDefinition.Index));
        }

        /// <summary>
        /// Static shortcut to GameStateMachine.Instance.ChangeState; subclasses reach this when
        /// they call ChangeState without a target.
        /// </summary>
        public static void ChangeState<TU>() where TU : IState
        {
            GameStateMachine.Instance.ChangeState<TU>();
        }

        /// <summary>
        /// Handles the scenes on enter.
        /// </summary>
        public void HandleScenesOnEnter()
        {
            foreach (SceneLoaderDefinition sceneLoaderDefinition in scenesToLoadOnEnter)
            {
                // Checks by build index only. A scene still loading is not in LoadedScenes yet, so
                // entering again before it completes starts a second load.
                if (!IsSceneLoaded(sceneLoaderDefinition.Index))
                {
                    LoadScene(sceneLoaderDefinition);
                }
            }
        }
        public void LoadScene(SceneLoaderDefinition sceneLoaderDefinition, Action callback = null)
        {
            // Unloads any earlier instance of the scene first, so the additive load does not leave
            // two copies. The load starts inside the unload task's callback, whatever its
            // successful value.
            var unloadTask = sceneLoaderDefinition.Reference.UnLoadSceneAsync();
            unloadTask.Then(successful =>
            {
                var loadSceneParameters = new LoadSceneParameters()
                {
                    loadSceneMode = LoadSceneMode.Additive,
                    localPhysicsMode = sceneLoaderDefinition.PhysicsMode
                };

                var loadTask = sceneLoaderDefinition.Reference.LoadSceneAsync(loadSceneParameters);
                loadTask.Completed += (result, operation, scene) =>
                {
                    CgDebug.LogCall(gameObject,"OSES", "", $"Handling result for scene {sceneLoaderDefinition.SceneName} from OnEnter."
                                              +$" successful: {result.successful}");
                    // The scene is recorded and the callback runs even when result.successful is
                    // false; only the log reports the outcome.
                    if (sceneLoaderDefinition.IsMakeActive)
                    {
                        SceneManager.SetActiveScene(scene);
                    }

                    LoadedScenes.Add(sceneLoaderDefinition);
                    if (callback != null)
                    {
                        callback();
                    }
                };
            });
        }

        /// <summary>
        /// Unloads the scene async.
        /// </summary>
        /// <param name="sceneReference">Scene reference.</param>
        public void UnloadScene(SceneLoaderDefinition sceneReference)
        {
            // The entry is removed at once, without waiting for the asynchronous unload to finish.
            sceneReference.Reference.UnLoadSceneAsync();
            LoadedScenes.Remove(sceneReference);
        }

        /// <summary>
        /// Handles the scenes on leave.
        /// </summary>
        public void HandleScenesOnExit()
        {
            // Only group-zero scenes are unloaded.
            foreach (SceneLoaderDefinition loadedScene in LoadedScenes.Where(s => s.IsInGroupZero).ToList())
            {
                // The loop walks a ToList copy because UnloadScene removes from LoadedScenes, and
                // a HashSet cannot be changed while it is being enumerated.
                UnloadScene(loadedScene);
            }
        }

        public virtual Flow GetFlowPhase()
        {
            return Flow.None;
        }
    }
}
