namespace SYSALIN.Game
{
    /// <summary>
    /// The captain's command: the platform commanded, whether it is armed, the command mode, and
    /// whether the local player is the captain.
    /// </summary>
    public class CaptainHand
    {
        public enum CommandState
        {
            None,
            Default,
            Combat,
            Exploration
        }

        public static CaptainHand I = new CaptainHand();

        public GamePlatform MyPlatform;
        public bool IsArmed;
        public CommandState State = CommandState.None;
        public bool IsCaptain;
    }
}
