using SYSALIN.Ship.Status;

namespace SYSALIN.Client.Audio
{
    public partial class VoiceController
    {
        /// <summary>
        /// The voice settings a scenario sets: whether the ship's voice may speak, and the least
        /// priority a message needs.
        /// </summary>
        public static readonly VoiceSubscription Subscription = new VoiceSubscription();

        /// <summary>
        /// Keeps the scenario's voice settings; switching the voice on or off reaches the running
        /// voice controller at once.
        /// </summary>
        public class VoiceSubscription
        {
            private bool voiceControlsEnabled = true;

            public bool VoiceControlsEnabled
            {
                get => voiceControlsEnabled;
                set
                {
                    voiceControlsEnabled = value;
                    if (Instance != null)
                    {
                        Instance._isSpeakAllowed = value;
                    }
                }
            }

            public AbstractShipStatusEvent.NotificationEventPriority MinimumPriority { get; set; }
        }
    }
}
