namespace UI.Matchmaking
{
    public partial class MatchmakingList
    {
        /// <summary>
        /// Lists the matchmaker's rooms afresh through RoomsUpdated (the chosen sort, the filters
        /// and the room count with them) in place of those listed before; a list not set up stays
        /// empty.
        /// </summary>
        public void ClearMatches()
        {
            if (scrollList != null)
                RoomsUpdated();
        }

        /// <summary>
        /// The room is listed already: ClearMatches listed the matchmaker's rooms, which
        /// MatchmakingManager.CurrentMatches is made from.
        /// </summary>
        public void AddMatch(MatchmakingRoom room)
        {
        }
    }
}
