namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Where the player is and what it does: inside a ship, on a space walk, seated, or boarding
    /// (and about to board) another vessel.
    /// </summary>
    public enum PlayerMode
    {
        Interior,
        EVA,
        Sit,
        Boarding,
        Boarding_Board
    }
}
