using SYSALIN.Game;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.GameLoopStateMachine.GameStates;
using Cinemachine;
using DG.Tweening;
using Opsive.UltimateCharacterController.Traits;
using RSG;
using UnityEngine;

namespace Code.Client.Game.GameLoopStateMachine.GameStates
{
    public class GSStartFlow : GSBase
    {
        [SerializeField] public GameObject gameStatePrefab;
        public GameObject _gameState;

        /// <summary>
        /// Declared load limit; the value is in whatever unit its users apply.
        /// </summary>
        public const float MAX_LOAD_TIME = 4000f;

        public float _timeLoading;

        /// <summary>
        /// Makes the object of the game state the flow runs.
        /// </summary>
        public override void OnEnter(IState previous)
        {
            base.OnEnter(previous);
            if (gameStatePrefab != null && _gameState == null)
            {
                _gameState = Instantiate(gameStatePrefab);
            }
        }

        public override void OnExit(IState nextState)
        {
            // Reactivates the local game object that UpdateState hides and hands input back to the
            // player.
            LocalGame.Instance.GameObject.SetActive(true);
            OSController.CurrentInputGroup = OSController.InputGroup.Player;
            VisibilityToggle.SetShowAll();
        }
        
        public RSG.Promise _promise;
        /// <summary>
        /// Runs every frame: passes the state prefab instance to the start-flow controller, keeps
        /// the local game hidden and tracks the controller's current promise.
        /// </summary>
        public override void UpdateState()
        {
            var _startFlowStateMachine = LocalGame.Instance.GameObject.GetComponent<GSContext>().Controller;
            _startFlowStateMachine._gameStateObject = _gameState;
            LocalGame.Instance.GameObject.SetActive(false);
            
            _promise = _startFlowStateMachine.currentPromise;
        }
    }
}
