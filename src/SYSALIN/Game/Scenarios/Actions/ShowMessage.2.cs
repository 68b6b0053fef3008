using System;
using SYSALIN.Game.Player;
using SYSALIN.Utils;
using Code.Utilities.Attributes;
using FMODUnity;
using UnityEngine;
using UnityEngine.Localization;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// Shows a portrait message with a speaker sound; TargetPlayer only affects validation.
    /// </summary>
    [Serializable]
    public class ShowMessage : AbstractScenarioClassifierAction
    {
        [CharacterPortrait]
        public CharacterPortrait CharacterPortrait;

        [Client.Audio.SpeakerEvent]
        public string Sound;

        [SerializeField]
        public PlayerID TargetPlayer;

        public override void Invoke(Classifier.ClassifierContext context)
        {
            Client.UI.Alerting.ShowMessage(CharacterPortrait, Sound);
        }

        public override void Validate()
        {
            base.Validate();

            // Same editor warning as for headers: AllPlayersInAffectedArea is flagged as an
            // unexpected choice here.
            if (TargetPlayer is {ReferenceType : PlayerID.PlayerType.AllPlayersInAffectedArea})
            {
                Debug.LogWarning($"Hmm, found a ShowMessage action with an impossible PlayerSelection - AllPlayersInAffectedArea is the default option for a scenario event, and the fact that this is configured isnt what the designer was to do. Please check this classifier {Owner} with the action {this}");
            }
        }

        /// <summary>
        /// Same call as Invoke; the player argument is not used.
        /// </summary>
        public void SendMessageTo(Player.Player player)
        {
            Client.UI.Alerting.ShowMessage(CharacterPortrait, Sound);
        }
    }
}
