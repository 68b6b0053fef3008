namespace Code.Client.Game.GameLoopStateMachine
{
    /// <summary>
    /// Whether the world is shown in full or with parts hidden, as during the start flow.
    /// </summary>
    public static class VisibilityToggle
    {
        public static bool ShowAll = true;

        public static void SetShowAll()
        {
            ShowAll = true;
        }

        public static void SetHidden()
        {
            ShowAll = false;
        }
    }
}
