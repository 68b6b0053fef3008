using UnityEngine;

namespace Code.Client.Game.GameLoopStateMachine
{
    /// <summary>
    /// Sits on the local game object and holds the start flow's controller.
    /// </summary>
    public class GSContext : MonoBehaviour
    {
        public StartFlowController Controller = new StartFlowController();

        /// <summary>
        /// The start flow's state: the object of the game state it runs, and the promise of
        /// the step now under way.
        /// </summary>
        public class StartFlowController
        {
            public GameObject _gameStateObject;
            public RSG.Promise currentPromise;
        }
    }
}
