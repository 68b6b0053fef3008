/*
 * Game-loop state contract: enter and exit hooks told the neighbouring state, an init hook, a
 * per-tick update, the flow phase, and a default StateName.
 */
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
    public partial interface IState
    {
        void OnEnter(IState previousState);
        void OnExit(IState nextState);
        void OnInit();
        void UpdateState();
        SYSALIN.Client.Flow GetFlowPhase();

        /// <summary>
        /// The state's name without its "GS" or "GameState" prefix, e.g. "Ingame" for GSIngame.
        /// </summary>
        string StateName
        {
            get
            {
                string typeName = GetType().Name;
                // The length check keeps a type named exactly GameState whole rather than empty;
                // GameStateIngame gives Ingame.
                if (typeName.StartsWith("GameState") && typeName.Length > "GameState".Length)
                {
                    return typeName.Substring("GameState".Length);
                }

                // Same rule for GS: GSLobby gives Lobby while GS alone stays GS; names with
                // neither prefix pass through unchanged.
                return typeName.StartsWith("GS") && typeName.Length > 2 ? typeName.Substring(2) : typeName;
            }
        }
    }
}
