using System.Runtime.CompilerServices;
using SYSALIN.Client.Player;
using SYSALIN.Game;
using SYSALIN.Game.Missions;
using SYSALIN.GameLoopStateMachine.GameStates;
using SYSALIN.Space;
using ResourceAssets;
using UnityEngine;

namespace SYSALIN.GameLoopStateMachine
{
    /// <summary>
    /// State in the client loop. OnEnter and OnExit receive the neighbouring state.
    /// </summary>
    public interface IState
    {
        void OnEnter(IState previousState);
        void OnExit(IState nextState);
        void OnInit();
        void UpdateState();
        /// <summary>
        /// Returns the flow phase that this state belongs to.
        /// </summary>
        SYSALIN.Client.Flow GetFlowPhase();
    }
}
