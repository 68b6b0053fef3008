namespace SYSALIN.Game
{
    /// <summary>
    /// The game's tutorials and their ids.
    /// </summary>
    public class Tutorial
    {
        public enum TutorialId
        {
            MiniTutorial_COM_WarpDrivesPower,
            Tut_CMD_DeathTutorial
        }

        public TutorialId Id;
    }
}
