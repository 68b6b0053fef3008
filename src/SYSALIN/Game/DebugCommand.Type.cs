using System;

namespace SYSALIN.Game
{
    public partial struct DebugCommand
    {
        /// <summary>
        /// The command as a CommandType, parsed from its name (case ignored); None when empty or
        /// unknown.
        /// </summary>
        public CommandType type => !string.IsNullOrEmpty(command) && Enum.TryParse(command, true, out CommandType parsed) ? parsed : CommandType.None;
    }
}
