namespace SYSALIN.Game
{
    /// <summary>
    /// A user as the game records it: name, user id and actor number in the room.
    /// </summary>
    public class RawPlayerData
    {
        public string Name;
        public string UserID;
        public int ActorID;
    }
}
