using System;

namespace SYSALIN.Client.Audio
{
    public partial class VoiceController
    {
        private IDisposable _shipDeathSubscription;

        /// <summary>
        /// While enabled the voice listens for the player ship's death, which cuts it off.
        /// </summary>
        public void BindListener()
        {
            UnbindListener();
            _shipDeathSubscription = EventController.PlayerShipDeathInitiated.Subscribe(PlayerShipDeathInitiated);
        }

        public void UnbindListener()
        {
            _shipDeathSubscription?.Dispose();
            _shipDeathSubscription = null;
        }
    }
}
