using System;
using SYSALIN.Client.UI;
using SYSALIN.Game;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// Ends the game for everyone with the quest failed; the master client sends it.
    /// </summary>
    [Serializable]
    public class FailQuest : AbstractScenarioClassifierAction
    {
        public override void Invoke(Classifier.ClassifierContext context)
        {
            var game = context.game;
            if (game == null || !Photon.Pun.PhotonNetwork.IsMasterClient)
                return;

            game.photonView.RPC(nameof(ClientGame.EndGame), Photon.Pun.RpcTarget.All, (byte)SYSALIN.Client.UserData.QuestResult.Defeat);
        }
    }
}
