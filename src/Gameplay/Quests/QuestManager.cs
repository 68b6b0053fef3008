/*
 * Applies quest objective state changes and quest failure on every client in the room.
 * SetQuestObjectiveState and FailQuest broadcast an RPC to all clients, the sender included. State
 * changes only inside the RPC handlers, so the sender goes through the same path as everyone else.
 */
using Photon.Pun;
using ResourceAssets;
using UnityEngine;
using Random = System.Random;
using SYSALIN.Game.Scenarios;


namespace Gameplay.Quests
{
    public partial class QuestManager : MonoBehaviourPun
    {
        /// <summary>
        /// Set by whichever manager ran Awake last, and cleared by any OnDestroy.
        /// </summary>
        public static QuestManager Instance;

        /// <summary>
        /// Raised with the active quest on every client once it has failed.
        /// </summary>
        public static event System.Action<Quest> OnQuestFailed;
        public void Awake() => Instance = this;
        public void OnDestroy() =>  Instance = null;

        public void SetQuestObjectiveState(Objective objective, ObjectiveState state, bool giveReward = true) 
        {
            // Nothing is sent while this client has no active quest.
            if (_activeQuest == null)
            {
                return;
            }
            
            
            // The objective goes over as its raw GUID ints plus its primary sector's index. The
            // handler pairs these with the active quest's asset GUID.
            photonView.RPC(nameof(NotifyQuestObjectiveState),RpcTarget.All, 
            objective.Guid.guid, 
            objective.PrimarySector.SectorIndex, 
            giveReward, 
            state);
        }

        [PunRPC]
        public void NotifyQuestObjectiveState(int[] objectiveGuid, int sectorId, bool giveReward, ObjectiveState state, PhotonMessageInfo msg)
        {
            _activeQuest.SetState(objectiveGuid, AssetGUID.From(_activeQuest.QuestAssetRef.GUID),  sectorId, giveReward, state);
        }

        public void FailQuest()
        {
            photonView.RPC(nameof(NotifyFailQuest), RpcTarget.All);
        }

        [PunRPC]
        public void NotifyFailQuest()
        {
            // Each client fails its own active quest before raising OnQuestFailed.
            _activeQuest.FailQuest();
            OnQuestFailed?.Invoke(_activeQuest);
        }
    }
}
