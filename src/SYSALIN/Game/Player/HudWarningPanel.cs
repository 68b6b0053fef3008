using System.Collections.Generic;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The HUD's warning panel: the warnings posted, each with the sound played with it.
    /// </summary>
    public class HudWarningPanel
    {
        public readonly List<KeyValuePair<string, string>> Warnings = new List<KeyValuePair<string, string>>();

        public void PostWarning(string message, string sound)
        {
            Warnings.Add(new KeyValuePair<string, string>(message, sound));
        }
    }
}
