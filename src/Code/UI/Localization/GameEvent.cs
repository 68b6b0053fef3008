namespace Code.UI.Localization
{
    /// <summary>
    /// Game events that count towards unlocks.
    /// </summary>
    public enum GameEvent
    {
        PointsScored,
        TotalSquandFevers
    }
}
