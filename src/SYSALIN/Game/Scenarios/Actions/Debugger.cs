using IngameDebugConsole;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// The in-game debugger console as scenario actions reach it: a command line is run through
    /// the console's command registry.
    /// </summary>
    public class Debugger
    {
        public static Debugger Instance { get; } = new Debugger();

        /// <summary>
        /// Runs one console line ("command arg1 arg2"); false when no command matched it.
        /// </summary>
        public bool ParseCommand(string commandLine)
        {
            return DebugLogConsole.ExecuteCommand(commandLine);
        }
    }
}
