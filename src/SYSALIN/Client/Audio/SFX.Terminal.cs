using UnityEngine;

namespace SYSALIN.Client
{
    public partial class SFX
    {
        /// <summary>
        /// The terminal keyboard click, set by whoever holds the sound; nothing plays while unset.
        /// </summary>
        public static SFX TerminalKBClick;

        public static void PlayTerminalKBClick()
        {
            TerminalKBClick?.PlayOneShot(Vector3.zero);
        }
    }
}
