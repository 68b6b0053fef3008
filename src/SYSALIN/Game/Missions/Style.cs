using UnityEngine;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The look of the mission texts: the colours and font sizes of the gameplay UI.
    /// </summary>
    public static class Style
    {
        /// <summary>
        /// The gameplay UI's styles.
        /// </summary>
        public static class Gameplay
        {
            public static class Colors
            {
                public static readonly Color TACTICAL_COLOR_WHITE_TEXT = Color.white;
            }

            public static class Fonts
            {
                /// <summary>
                /// The font size of a behaviour's header text.
                /// </summary>
                public const int COLOR_BHVR_HEADER_TEXT = 24;
            }
        }
    }
}
