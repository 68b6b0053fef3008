namespace SYSALIN.Game.Player
{
    /// <summary>
    /// A message from the game itself to the players, such as a ship announcement.
    /// </summary>
    public class SystemMessage
    {
        public string Text;
        public string Sound;
    }
}
