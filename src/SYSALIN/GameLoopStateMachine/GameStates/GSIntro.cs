/*
 * Holds the intro for _introTime seconds, counting _timer down each frame, then raises
 * fadeStartedEvent and moves to GSLoadingGame.
 */
using SYSALIN.Client;
using Cinemachine;
using FMODUnity;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Game;
using SYSALIN.Input;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Events;
using Debug = UnityEngine.Debug;
using UnityEngine.PlayerLoop;
using Quaternion = UnityEngine.Quaternion;

namespace SYSALIN.GameLoopStateMachine.GameStates
{
    public class GSIntro : GSBase, IShowCursorSource
    {
        [SerializeField]
        public float _introTime = 5f;
        [SerializeField]
        public UnityEvent fadeStartedEvent = null;
        public float _timer;

        public override void OnEnter(IState previous)
        {
            base.OnEnter(previous);
            _timer = _introTime;
        }

        public override void UpdateState()
        {
            // With the default 5 seconds at 60 frames a second, the countdown lasts about 300
            // frames. A zero or negative _introTime ends the intro on the first update.
            if( _timer > 0.0f) {
                _timer -= Time.deltaTime;
            }
            else {
                EndIntro();
            }
        }

        public void EndIntro()
        {
            fadeStartedEvent?.Invoke();
            // Once the state changes, the machine stops calling this UpdateState, so EndIntro runs
            // once per entry.
            ChangeState<GSLoadingGame>();
        }

        public override Flow GetFlowPhase()
        {
            return Flow.Intro;
        }
    }
}
