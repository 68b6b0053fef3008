namespace Code.Client.Game.GameLoopStateMachine
{
    /// <summary>
    /// Which group of inputs the game listens to: the player's, the menus', or none.
    /// </summary>
    public static class OSController
    {
        public enum InputGroup
        {
            None = 0,
            Player,
            UI,
        }

        public static InputGroup CurrentInputGroup = InputGroup.Player;
    }
}
