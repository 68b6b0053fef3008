using System;
using UnityEngine;

namespace SYSALIN.Client.UI
{
    /// <summary>
    /// Shows portrait messages to the local player: each one starts as a spoken line of the
    /// speaker's portrait (the subtitle and portrait display hear it through VoiceEvents) and goes
    /// to the listeners of MessageShown.
    /// </summary>
    public static class Alerting
    {
        /// <summary>
        /// Raised with the speaking character's portrait and the speaker sound of each message shown.
        /// </summary>
        public static event Action<CharacterPortrait, string> MessageShown;

        public static void ShowMessage(CharacterPortrait portrait, string sound)
        {
            Debug.Log($"[Alerting] {(portrait != null ? portrait.name : "no portrait")}: {sound}");
            MessageShown?.Invoke(portrait, sound);
            VoiceEvents.VoiceStarted(sound, PortraitIndexOf(portrait));
        }

        /// <summary>
        /// The portrait's place in the character portrait table; CharacterPortrait.DEFAULT for a
        /// portrait the table does not hold.
        /// </summary>
        public static short PortraitIndexOf(CharacterPortrait portrait)
        {
            var portraits = CharacterPortraitTable.Current.characterPortraits;
            var index = portrait != null && portraits != null ? portraits.IndexOf(portrait) : -1;
            return index >= 0 ? (short)index : CharacterPortrait.DEFAULT;
        }
    }
}
