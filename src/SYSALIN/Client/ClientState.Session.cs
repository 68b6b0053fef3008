using System.Collections.Generic;
using Gameplay.MissionDifficulty;
using Photon.Pun;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.GameLoopStateMachine.GameStates;
using UnityEngine;
using SYSALIN.Game;
using SYSALIN.Game.Player;

namespace SYSALIN.Client
{
    /// <summary>
    /// ClientState's game session and local player: the session the client plays, the player it
    /// controls with its stats, the server time, and the steps in and out of a session.
    /// </summary>
    public static partial class ClientState
    {
        /// <summary>
        /// The session the client plays; null outside a game.
        /// </summary>
        public static GameSession GameSession
        {
            get
            {
                var manager = GameSessionManager._instance;
                return manager != null && manager.GameSession != null ? manager.GameSession : s_GameSession;
            }
            private set
            {
                s_GameSession = value;
                var manager = GameSessionManager._instance;
                if (manager != null)
                {
                    manager.GameSession = value;
                }
            }
        }

        static GameSession s_GameSession;

        /// <summary>
        /// The player this client controls, once it has been set as the local player.
        /// </summary>
        public static LocalPlayer LocalPlayer => LocalPlayer.Instance;

        public static PlayerStatsComponent LocalPlayerStats => LocalPlayer != null ? LocalPlayer.Stats : null;

        /// <summary>
        /// The server's time in milliseconds.
        /// </summary>
        public static int ServerTimeMs => PhotonNetwork.ServerTimestamp;

        /// <summary>
        /// The difficulty the session is played at.
        /// </summary>
        public static DifficultyState ChaosState => GameSession?.difficultyState;

        /// <summary>
        /// The view id of the local player's network view; 0 while there is no local player.
        /// </summary>
        public static int LocalGKID
        {
            get
            {
                var view = LocalPlayer != null ? LocalPlayer.GetComponent<PhotonView>() : null;
                return view != null ? view.ViewID : 0;
            }
        }

        public static PhotonView GetEntityView(int gkid)
        {
            return PhotonView.Find(gkid);
        }

        /// <summary>
        /// The sector of the session the client is in; null outside a game.
        /// </summary>
        public static GameSessionSector GetCurrentRoom()
        {
            return GameSession?.ActiveSector;
        }

        public static Photon.Realtime.Player[] GetAllPlayers()
        {
            return PhotonNetwork.PlayerList;
        }

        /// <summary>
        /// Makes this the session the client plays.
        /// </summary>
        public static void InitiateGameSession(GameSession gameSession)
        {
            GameSession = gameSession;
        }

        /// <summary>
        /// Makes the client's game (ClientGame, on its own view) unless there is one, then has the
        /// spawn system spawn this client's player, in a free clone tube of the scene, unless it is
        /// already there.
        /// </summary>
        static partial void SpawnLocalPlayer()
        {
            if (ClientGame.Current == null)
            {
                var clientGameObject = new GameObject(nameof(ClientGame));
                PhotonNetwork.AllocateViewID(clientGameObject.AddComponent<PhotonView>());
                clientGameObject.AddComponent<ClientGame>();
            }

            var spawner = SpawnSystem.Instance;
            if (LocalPlayer != null || spawner == null)
            {
                return;
            }

            if (spawner.clonetubes == null || spawner.clonetubes.Count == 0)
            {
                spawner.RegisterCloneTubes(new List<CloneTube>(UnityEngine.Object.FindObjectsOfType<CloneTube>()));
            }

            spawner.RequestSpawn();
        }

        /// <summary>
        /// Ends the session in progress, if any, so that another can start.
        /// </summary>
        public static void TryEndCurrentGame()
        {
            if (GameSession == null) return;
            GameSession.IsEnding = true;
            GameSession.SetMutatorEffectsActive(false);
            GameSession = null;
        }

        /// <summary>
        /// Leaves the game for the end of session, which shows the tally screen, handing it the
        /// results the session holds.
        /// </summary>
        public static void InitiateTallyScreen()
        {
            var machine = GameStateMachine.Instance;
            machine.GetState<GSEndSession>().SetResults(GameSession.Results.GameResults);
            machine.ChangeState<GSEndSession>();
        }
    }
}
