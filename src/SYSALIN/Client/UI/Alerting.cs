using System;
using UnityEngine;

namespace SYSALIN.Client.UI
{
    /// <summary>
    /// Shows portrait messages to the local player: hands each one to the listeners of MessageShown.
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
        }
    }
}
