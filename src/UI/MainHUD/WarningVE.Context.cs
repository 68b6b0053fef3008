using Client.Player.Interactions;
using UnityEngine.UIElements;

namespace UI.MainHUD
{
    /// <summary>
    /// The banner shown for a context info, blinking the given number of times.
    /// </summary>
    public partial class WarningVE
    {
        public const int BLINK_DURATION_MS = 1000;
        public const float BLINK_ON_RATIO = 0.5f;

        /// <summary>
        /// The label the message text is shown in.
        /// </summary>
        public Label textLabel => message;

        /// <summary>
        /// Shows the info's body and icon (the text as it is when there is no info); with blinks
        /// the banner blinks that many times, a second each, and then stays shown.
        /// </summary>
        public void Show(ContextInfo info, int blinkCount)
        {
            if (info != null)
            {
                Init(info.BodyText, info.Icon);
            }

            Show();

            if (blinkCount > 0)
            {
                Blink(BLINK_DURATION_MS * blinkCount, blinkCount, BLINK_ON_RATIO, Show);
            }
        }
    }
}
