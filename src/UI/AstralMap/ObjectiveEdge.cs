namespace UI.AstralMap
{
    /// <summary>
    /// One edge from a map objective to a neighbouring sector; field is null where the edge leads
    /// nowhere.
    /// </summary>
    public class ObjectiveEdge
    {
        public GameSessionSector field;
    }
}
