using System;
using SYSALIN.Client.UI;
using SYSALIN.Game;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// Fails the quest on every client through the quest manager and ends the game for everyone in
    /// defeat; the master client sends both.
    /// </summary>
    [Serializable]
    public class FailQuest : AbstractScenarioClassifierAction
    {
        public override void Invoke(Classifier.ClassifierContext context)
        {
            var game = context.game;
            if (game == null || !Photon.Pun.PhotonNetwork.IsMasterClient)
                return;

            Gameplay.Quests.QuestManager.Instance?.FailQuest();
            game.photonView.RPC(nameof(ClientGame.EndGame), Photon.Pun.RpcTarget.All, (byte)SYSALIN.Client.UserData.QuestResult.Defeat);
        }
    }
}
