/*
 * Waits while loading, checking each frame for PhotonConnectTask to finish and for the main RSG
 * asset controller to report its event done. It then moves to GSIntro or, with UseIntroState off,
 * straight to GSLoadingGame.
 */
using System.Threading.Tasks;
using SYSALIN.Client;
using SYSALIN.Game;
using Photon.Realtime;
using ResourceAssets;
using UnityEngine;

namespace SYSALIN.GameLoopStateMachine.GameStates
{
    public class GSLoading : GSBase
    {
        public bool UseIntroState = true;
        public Task PhotonConnectTask;
        public override void OnEnter(IState previousState)
        {
            base.OnEnter(previousState);
        }

        public override void UpdateState()
        {
            // The property patterns are false for null, so an unset task or controller keeps the
            // state waiting.
            if (PhotonConnectTask is { IsCompleted: true } && RSGAssetController.MainRSGAssetController is { IsComplete: { EventDone: true } })
            {
                if (UseIntroState)
                {
                    GameStateMachine.Instance.ChangeState<GSIntro>();
                }
                else
                {
                    GameStateMachine.Instance.ChangeState<GSLoadingGame>();
                }
            }
        }
        
        public override Flow GetFlowPhase()
        {
            return Flow.Game;
        }
    }
}
