namespace UI.Matchmaking
{
    public partial class MatchmakingList
    {
        /// <summary>
        /// Empties the room list.
        /// </summary>
        public void ClearMatches()
        {
            scrollList?.ClearItems();
        }

        /// <summary>
        /// Adds one room to the list.
        /// </summary>
        public void AddMatch(MatchmakingRoom room)
        {
            scrollList?.AddItem(room);
        }
    }
}
