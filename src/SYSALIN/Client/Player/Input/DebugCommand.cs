namespace SYSALIN.Client.Player.Input
{
    /// <summary>
    /// A debug command bound to a key.
    /// </summary>
    public class DebugCommand
    {
        public CommandType type;

        public DebugCommand(CommandType type)
        {
            this.type = type;
        }
    }
}
