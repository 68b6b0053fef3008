using SYSALIN.Client.Audio;
using SYSALIN.Ship.Status;
using Code.Utilities.Attributes;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// Scenario action that enables or disables the voice controller and sets the minimum priority
    /// of notifications it announces.
    /// </summary>
    [System.Serializable]
    public class ToggleVoice : AbstractScenarioClassifierAction
    {
        #region Inspector
        [BoolToggleButtons("Enabled", "Disabled")]
        [SerializeField] public bool voiceControllerEnabled;
        [SerializeField] public AbstractShipStatusEvent.NotificationEventPriority minimumPriority;
        #endregion
        #region IScenarioAction
        public override void Invoke(Classifier.ClassifierContext context)
        {
            // Both settings apply on every invoke, so the priority is also set when voice is
            // disabled.
            VoiceController.Subscription.VoiceControlsEnabled = voiceControllerEnabled;

            VoiceController.Subscription.MinimumPriority = minimumPriority;
        }
        #endregion
    }
}
