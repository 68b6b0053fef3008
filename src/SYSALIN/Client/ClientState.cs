using System;
using UnityEngine;

namespace SYSALIN.Client
{
    /// <summary>
    /// The client's side of the game in progress: the save it plays and the steps that move the
    /// client into a game. Entering the in-game state is done by the part that knows GSIngame.
    /// </summary>
    public static partial class ClientState
    {
        /// <summary>
        /// The GUID of the save the client plays; empty before a game is started or loaded.
        /// </summary>
        public static string SaveGUID = "";

        public static SaveState CurrentSave;

        public static event Action OnLocalPlayerAdded;

        /// <summary>
        /// Moves the client into the game, with the save to resume (under a fresh session id) when
        /// one is given.
        /// </summary>
        public static void TransitionIntoGame(SaveState save = null)
        {
            if (save != null)
            {
                CurrentSave = save;
                SaveGUID = save.Guid;
                GameSession?.GenerateSessionID();
                SpawnLocalPlayer();
            }

            EnterIngame();
        }

        /// <summary>
        /// Starts a new game: a fresh save, stored, that the client plays from the first room, and a
        /// fresh session id.
        /// </summary>
        public static void InitiateNewGame()
        {
            CurrentSave = new SaveState(Guid.NewGuid().ToString());
            SaveState.Store(CurrentSave);
            SaveGUID = CurrentSave.Guid;
            GameSession?.GenerateSessionID();
            Debug.Log($"[{nameof(ClientState)}] new game {SaveGUID}");
            SpawnLocalPlayer();
        }

        public static void RaiseLocalPlayerAdded()
        {
            OnLocalPlayerAdded?.Invoke();
        }

        static partial void EnterIngame();

        static partial void SpawnLocalPlayer();
    }
}
