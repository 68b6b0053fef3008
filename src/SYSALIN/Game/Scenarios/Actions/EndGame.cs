using System;
using SYSALIN.Client.UI;
using SYSALIN.Game;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// Ends the game for everyone with the quest result as it stands; the description is shown
    /// to players. The master client sends it.
    /// </summary>
    [Serializable]
    public class EndGame : AbstractScenarioClassifierAction
    {
        [SerializeField]
        public string Description;
        
        public override string ToString()
        {
            return $"<b>End Game :</b> {Description}";
        }

        /// <summary>
        /// Validation only asks the owner for its result asset, and is skipped when there is no
        /// owner.
        /// </summary>
        public override void Validate()
        {
            Owner?.GetResultAsset();
        }

        public EndGame(string description)
        {
            // A null description is allowed but warned about, since it is shown to players.
            if (description == null) Debug.LogWarning("Ending a game with no description is poor UX - please update the EndGame action in the scenario");
            this.Description = description;
        }
        
        public override void Invoke(Classifier.ClassifierContext context)
        {
            var game = context.game;
            if (game == null || !Photon.Pun.PhotonNetwork.IsMasterClient)
                return;

            game.photonView.RPC(nameof(ClientGame.EndGame), Photon.Pun.RpcTarget.All, (byte)game.PlayersQuestResult);
        }
    }
}
