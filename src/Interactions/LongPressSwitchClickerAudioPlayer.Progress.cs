namespace Interactions
{
    public partial class LongPressSwitchClickerAudioPlayer
    {
        /// <summary>
        /// Plays the switch sounds as the hold progresses: the switch-on sound once the progress
        /// reaches 1, and the switch-off sound when it drops back to 0 after that; each once per hold.
        /// </summary>
        public void OnHoldProgressChange(float progress)
        {
            if (progress >= 1f && !_audioIsTriggered)
            {
                _audioIsTriggered = true;
                holdingToOn = true;
                if (onSwitchOn != null)
                {
                    onSwitchOn.Play();
                }
            }
            else if (progress <= 0f && _audioIsTriggered)
            {
                _audioIsTriggered = false;
                holdingToOn = false;
                if (onSwitchOff != null)
                {
                    onSwitchOff.Play();
                }
            }
        }
    }
}
