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
        /// Makes the object of the game state the flow runs and starts the flow's promise, which
        /// the game's start resolves (GameState.StartGame).
        /// </summary>
        public override void OnEnter(IState previous)
        {
            base.OnEnter(previous);
            if (gameStatePrefab != null && _gameState == null)
            {
                _gameState = Instantiate(gameStatePrefab);
            }
            _timeLoading = 0f;
            LocalGame.Instance.GameObject.GetComponent<GSContext>().Controller.currentPromise = new RSG.Promise();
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
        /// the local game hidden and tracks the controller's current promise. Once it resolves the
        /// client loads into the game; rejected, or still pending after MAX_LOAD_TIME
        /// milliseconds, it goes back to the play menu.
        /// </summary>
        public override void UpdateState()
        {
            var _startFlowStateMachine = LocalGame.Instance.GameObject.GetComponent<GSContext>().Controller;
            _startFlowStateMachine._gameStateObject = _gameState;
            LocalGame.Instance.GameObject.SetActive(false);
            
            _promise = _startFlowStateMachine.currentPromise;
            _timeLoading += Time.unscaledDeltaTime * 1000f;
            if (_promise == null)
            {
                return;
            }
            if (_promise.CurState == PromiseState.Pending && _timeLoading > MAX_LOAD_TIME)
            {
                _promise.Reject(new System.TimeoutException("The game did not start in time"));
            }
            if (_promise.CurState == PromiseState.Resolved)
            {
                ChangeState<GSLoadingGame>();
            }
            else if (_promise.CurState == PromiseState.Rejected)
            {
                StateUtils.ActiveFlow.EnterPlayMenu();
            }
        }
    }
}
