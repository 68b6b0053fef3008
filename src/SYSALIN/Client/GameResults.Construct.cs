using System;
using System.Collections.Generic;
using Gameplay.MissionDifficulty;
using SYSALIN.Client.UserData;
using SYSALIN.GameLoopStateMachine.GameStates;
using LocalPlayer = SYSALIN.Game.Player.LocalPlayer;

namespace SYSALIN.Client
{
    /// <summary>
    /// GameResults as a game's end makes them: the sector it ended in, its difficulty, how long it
    /// lasted and why it ended, the players with the ranks they had before these results, and the session.
    /// </summary>
    public partial class GameResults
    {
        public readonly GameSessionSector Room;
        public readonly int MinutesSurvived;
        public readonly int ChaosLevel;
        public readonly EndReason EndReason;
        public readonly LocalPlayer LocalPlayer;

        public GameSession GameSession { get; private set; }

        /// <param name="gameTime">Milliseconds played.</param>
        public GameResults(GameSessionSector room, DifficultyState chaosState, int minutesSurvived, int chaosLevel,
            float gameTime, EndReason endReason, LocalPlayer localPlayer, IEnumerable<Photon.Realtime.Player> allPlayers)
        {
            Room = room;
            DiffState = chaosState;
            MinutesSurvived = minutesSurvived;
            ChaosLevel = chaosLevel;
            MissionTime = TimeSpan.FromMilliseconds(gameTime);
            EndReason = endReason;
            LocalPlayer = localPlayer;
            PlayersQuestResult = SYSALIN.Game.ClientGame.Current != null ? SYSALIN.Game.ClientGame.Current.PlayersQuestResult : QuestResult.None;
            Result = PlayersQuestResult;

            PlayerIndexRankAtStart = new Dictionary<Photon.Realtime.Player, int>();
            foreach (var player in allPlayers)
            {
                PlayerIndexRankAtStart[player] = PlayerProfileManager.Instance.ProfilesNetWrapper.GetProfile(player)?.CurrentRank ?? 0;
            }
        }

        public void AddGameSession(GameSession gameSession)
        {
            GameSession = gameSession;
        }
    }
}
