using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

namespace SYSALIN.Client.Player.Input
{
    /// <summary>
    /// Keys bound to debug commands, set with the console's bind command.
    /// </summary>
    public class DebugKeybinds
    {
        public readonly Dictionary<Key, DebugCommand> _bindings = new Dictionary<Key, DebugCommand>();

        /// <summary>
        /// Binds the key to the command named (a CommandType name, case ignored); an unknown name
        /// leaves the bindings as they are.
        /// </summary>
        public void Bind(Key key, string command)
        {
            if (!Enum.TryParse(command, true, out CommandType type))
            {
                Debug.LogWarning($"Unknown debug command '{command}'");
                return;
            }

            if (type == CommandType.None)
            {
                _bindings.Remove(key);
                return;
            }

            _bindings[key] = new DebugCommand(type);
        }

        /// <summary>
        /// The command bound to the key; a None command when the key has none.
        /// </summary>
        public DebugCommand FindDebugCommandFromKey(Key key)
        {
            return _bindings.TryGetValue(key, out var command) ? command : new DebugCommand(CommandType.None);
        }
    }
}
