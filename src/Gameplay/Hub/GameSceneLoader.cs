using System;
using System.Collections.Generic;
using Gameplay.Quests;
using ResourceAssets;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.GameLoopStateMachine.GameStates;
using UnityEngine;

namespace Gameplay.Hub
{
    /// <summary>
    /// Loads a quest from the boot scene: it keeps the quest asked for, with its random and
    /// challenge seed, and tells its listeners; then the game moves into a new session of that
    /// quest, run with the mutators and the ship the crew picked in the hub.
    /// </summary>
    public class GameSceneLoader : MonoBehaviour
    {
        public AssetGUID QuestGuid;
        public System.Random QuestRandom;
        public int ChallengeSeed = -1;
        public bool IsQuestRequested;

        public event Action<AssetGUID, System.Random, int> OnQuestLoadRequested;

        public void LoadQuest(AssetGUID questGuid, System.Random random, int challengeSeed)
        {
            QuestGuid = questGuid;
            QuestRandom = random;
            ChallengeSeed = challengeSeed;
            IsQuestRequested = true;
            OnQuestLoadRequested?.Invoke(questGuid, random, challengeSeed);

            var mutators = HubMutatorManager.Instance != null && HubMutatorManager.Instance.SelectedMutators != null
                ? new List<GUIDUnion>(HubMutatorManager.Instance.SelectedMutators)
                : new List<GUIDUnion>();
            var ship = HubShipManager.Instance != null ? HubShipManager.Instance.SelectedShipGuid.GetAsShipRef() : null;
            var session = new GameSession(questGuid.ToGUIDUnion().GetAsQuestRef(), mutators, ship)
            {
                Seed = random.Next()
            };
            GameStateMachine.Instance.GetState<GSIngame>().TransitionTo(session);
        }
    }
}
