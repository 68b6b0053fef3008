namespace SYSALIN.Game.Player
{
    /// <summary>
    /// One HUD status light (gravity, atmosphere): on or off, shown or hidden, and the red alert
    /// it shows.
    /// </summary>
    public class HudStatusIndicator
    {
        public bool state;
        public bool visible = true;

        public string alertKey;
        public string alertSuffix;
        public bool alertShown;

        /// <summary>
        /// Show a red alert with the localization key and suffix; show also makes the light visible.
        /// </summary>
        public void ShowRedAlert(string key, bool show, string suffix, bool makeVisible)
        {
            alertKey = key;
            alertSuffix = suffix;
            alertShown = show;
            if (makeVisible)
            {
                visible = true;
            }
        }
    }
}
