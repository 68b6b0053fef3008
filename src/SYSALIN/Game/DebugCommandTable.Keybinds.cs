using UnityEngine.InputSystem;

namespace SYSALIN.Game
{
    public partial class DebugCommandTable
    {
        /// <summary>
        /// The command bound to the key in the local bindings (built on first use); an empty
        /// command when the key has none.
        /// </summary>
        public DebugCommand FindDebugCommandFromKey(Key key)
        {
            if (LocalDebugCommands == null)
            {
                if (sharedDebugCommands == null)
                {
                    sharedDebugCommands = new System.Collections.Generic.List<DebugCommand>();
                }

                RebuildLocalCommands();
            }

            foreach (var debugCommand in LocalDebugCommands)
            {
                if (debugCommand.key == key)
                {
                    return debugCommand;
                }
            }

            return new DebugCommand(key, string.Empty);
        }

        /// <summary>
        /// Binds the key to the command in the local bindings and keeps it in the player prefs.
        /// </summary>
        public void Bind(Key key, string command)
        {
            if (sharedDebugCommands == null)
            {
                sharedDebugCommands = new System.Collections.Generic.List<DebugCommand>();
            }

            AddLocalCommand(key, command);
            ElsatroLib.PlayerPrefsExt.SetString(GetPrefKey(key), command);
        }
    }
}
