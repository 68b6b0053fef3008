namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// The local player's run: its stages, whether the game is completed, and its line of
    /// upcoming events. Null while no run is going on.
    /// </summary>
    public class Session
    {
        public static Session LocalSession { get; set; }

        public bool IsGameCompleted;

        public EventLine EventLine = new EventLine();

        /// <summary>
        /// Stages entered and not yet left.
        /// </summary>
        public int StageCount { get; private set; }

        public void PushStage()
        {
            StageCount++;
        }

        /// <summary>
        /// Leaves the current stage; leaving the last one ends the local run.
        /// </summary>
        public void PopStage()
        {
            if (StageCount > 0)
            {
                StageCount--;
            }

            if (StageCount == 0 && LocalSession == this)
            {
                LocalSession = null;
            }
        }
    }
}
