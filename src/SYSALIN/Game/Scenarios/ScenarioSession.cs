using System.Collections.Generic;
using System.Linq;
using SYSALIN.Game.Scenarios.Actions;
using UnityEngine;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// The running scenario as its actions see it: the game mode, the scene being played with its
    /// actions, and the wave under way with its parameters.
    /// </summary>
    public class ScenarioSession
    {
        /// <summary>
        /// A scene of the scenario: its actions and the delay before each.
        /// </summary>
        public class Scene
        {
            public readonly List<AbstractScenarioClassifierAction> Actions = new List<AbstractScenarioClassifierAction>();
            public readonly List<float> Delays = new List<float>();

            /// <summary>
            /// The delays of the scene added up, in seconds.
            /// </summary>
            public float GetDelaySum()
            {
                return Delays.Sum();
            }
        }

        /// <summary>
        /// What moves a wave: the direction it heads for.
        /// </summary>
        public class WavePerformer
        {
            public Vector3 MoveTargetDirection = Vector3.forward;
        }

        /// <summary>
        /// The wave under way.
        /// </summary>
        public class Wave
        {
            public readonly WavePerformer performer = new WavePerformer();
        }

        /// <summary>
        /// A reference to an object in the scene.
        /// </summary>
        public class ObjectReference
        {
            public UnityEngine.Object Value;
        }

        /// <summary>
        /// The parameters of the wave: the object its units orient by.
        /// </summary>
        public class WaveParameters
        {
            public readonly ObjectReference orientationObject = new ObjectReference();
        }

        public static ScenarioSession Current = new ScenarioSession();

        public string gameMode = string.Empty;
        public Scene currentScene = new Scene();
        public Wave currentWave = new Wave();
        public readonly WaveParameters waveParams = new WaveParameters();
    }
}
