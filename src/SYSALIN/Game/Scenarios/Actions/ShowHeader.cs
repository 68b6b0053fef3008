/*
 * Shows a configured context info message in two ways: it calls the message's own Show, then hands
 * the same message and its type to the HUD warning display. The display step runs only when the
 * HUD is ready and holds a WarningDisplay. Invoke and SendMessageTo run the same two steps.
 * Validate logs warnings for a missing message or for a target player set to the area-wide
 * selection.
 */
using System;
using SYSALIN.Client.UI;
using SYSALIN.Game.Player;
using SYSALIN.Space;
using Code.Utilities.Attributes;
using UI.MainHUD;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// Shows a header message on the HUD's warning banner; the target player is configured but not
    /// read by Invoke.
    /// </summary>
    [Serializable]
    public class ShowHeader : AbstractScenarioClassifierAction
    {
        [SerializeField]
        public global::Client.Player.Interactions.ContextInfo Message;
        
        [SerializeField]
        public EMessageType MessageType;
        
        [SerializeField]
        public PlayerID TargetPlayer;

        public override void Invoke(Classifier.ClassifierContext context)
        {
            // Show runs first; the HUD step is skipped quietly when no display is available.
            Message.Show();
            ShowOnHud();
        }

        /// <summary>
        /// Hands the message and its type to the HUD's warning display, if the HUD holds one.
        /// </summary>
        public void ShowOnHud()
        {
            // IsReady is checked first, so Instance is read only when the HUD is ready. Duration
            // and blink count come from the display's own settings.
            var display = MainHUDUI.IsReady() ? MainHUDUI.Instance.GetHUDElement<WarningDisplay>() : null;
            if (display != null)
            {
                display.ShowWarning(Message, MessageType, display.messageDuration, display.blinkCount);
            }
        }

        public override void Validate()
        {
            base.Validate();
            
            if (Message is null)
            {
                Debug.LogWarning("No message is configured");
            }

            // The property pattern is false for a null TargetPlayer, so a warning is logged only
            // when the AllPlayersInAffectedArea selection is set.
            if (TargetPlayer is {ReferenceType : PlayerID.PlayerType.AllPlayersInAffectedArea})
            {
                Debug.LogWarning($"Hmm, found a ShowHeader action with an impossible PlayerSelection - AllPlayersInAffectedArea is the default option for a scenario event, and the fact that this is configured isnt what the designer was to do. Please check this classifier {Owner} with the action {this}.");
            }
        }

        /// <summary>
        /// Runs the same steps as Invoke.
        /// </summary>
        public void SendMessageTo(Player.Player p)
        {
            Message.Show();
            ShowOnHud();
        }

        /// <summary>
        /// Byte-backed, with values 0 to 5 in declaration order.
        /// </summary>
        public enum EMessageType : byte
        {
            warning,
            error,
            message,
            reward,
            WarningToShip,
            Ability
        }
    }
}
