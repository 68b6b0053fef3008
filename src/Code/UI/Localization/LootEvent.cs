namespace Code.UI.Localization
{
    /// <summary>
    /// Totals kept over all of a player's games, as the server's post-game history reports them.
    /// </summary>
    public enum LootEvent
    {
        TotalGameScores,
        TotalSquandFeversCompleted
    }
}
