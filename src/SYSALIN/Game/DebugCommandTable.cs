/*
 * Holds shared debug key bindings in a data asset and builds a local list from them plus per-key
 * commands stored in PlayerPrefs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;

namespace SYSALIN.Game
{
    #region DEBUG COMMAND STRUCTURE

    [System.Serializable]
    public partial struct DebugCommand
    {
        public Key key;
        public string command;

        public DebugCommand(Key key, string command)
        {
            this.key = key;
            this.command = command;
        }
    }

    #endregion

    [CreateAssetMenu(fileName = "DebugCommandTable", menuName = "CG/Data Tables/DebugCommandTable")]
    public partial class DebugCommandTable : DataTable<DebugCommandTable>
    {
        /// <summary>
        /// Prefix of PlayerPrefs keys; GetPrefKey appends the Key enum name.
        /// </summary>
        public const string DEBUG_KEY_BIND_PREF = "DebugKeyBind:";

        [SerializeField]
        public List<DebugCommand> sharedDebugCommands;

        public List<DebugCommand> _localDebugCommands;

        public IEnumerable<DebugCommand> SharedDebugCommands => sharedDebugCommands;

        public List<DebugCommand> LocalDebugCommands
        {
            get
            {
                return _localDebugCommands;
            }
            set
            {
                _localDebugCommands = value;
            }
        }

        /// <summary>
        /// Starts from a copy of the shared commands, so the asset's list is never changed, then
        /// appends every key with a stored non-empty command.
        /// </summary>
        public void RebuildLocalCommands()
        {
            List<DebugCommand> commands = new List<DebugCommand>(sharedDebugCommands);

            // Enum names are only counted; each index is cast back to Key to build its pref name.
            List<string> keyOptions = System.Enum.GetNames(typeof(Key)).ToList();

            int max_keys = keyOptions.Count;

            for (int i = 0; i < max_keys; i++)
            {
                string cmd = ElsatroLib.PlayerPrefsExt.GetString(GetPrefKey((Key)i), string.Empty);

                // Keys with no stored command, or an empty one, add nothing.
                if (string.IsNullOrEmpty(cmd)) continue;

                // Shared commands are not filtered, so a key can appear twice: once shared and
                // once local.
                commands.Add(new DebugCommand((Key)i, cmd));
            }

            LocalDebugCommands = commands;
        }


        /// <summary>
        /// Rebuilds the list as RebuildLocalCommands does but leaves out key's stored command, so
        /// the new command replaces it instead of being added next to it.
        /// </summary>
        public void AddLocalCommand(Key key, string command)
        {
            List<DebugCommand> commands = new List<DebugCommand>(sharedDebugCommands);

            List<string> keyOptions = System.Enum.GetNames(typeof(Key)).ToList();

            int max_keys = keyOptions.Count;

            for (int i = 0; i < max_keys; i++)
            {
                string cmd = ElsatroLib.PlayerPrefsExt.GetString(GetPrefKey((Key)i), string.Empty);

                // If '(Key)i' does not match 'key'
                // and there is a local command bound to '(Key)i'...
                // ...then load command bound to '(Key)i'.

                if ((Key)i != key && !string.IsNullOrEmpty(cmd))
                    commands.Add(new DebugCommand((Key)i, cmd));
            }

            // If 'key' already has a command bound...
            // ...it means that we are changing the command bound to 'key',
            // so the old one must be removed...

            if (!string.IsNullOrEmpty(ElsatroLib.PlayerPrefsExt.GetString(GetPrefKey(key), string.Empty)))
            {
                // Only key's own stored entry is removed; other stored bindings stay.
                ElsatroLib.PlayerPrefsExt.DeleteKey(GetPrefKey(key));
            }

            // ...then add new command to bound to 'key'.

            commands.Add(new DebugCommand(key, command));

            // The new command goes into the in-memory list, after the shared and other local
            // commands.
            LocalDebugCommands = commands;
        }

        public static string GetPrefKey(Key key)
        {
            // Example: Key.F5 gives "DebugKeyBind:F5".
            return DEBUG_KEY_BIND_PREF + key;
        }
    }
}
