/// <summary>
/// PreservedGameSession's restore state: what a room is restored from when the session resumes.
/// </summary>
public partial class PreservedGameSession
{
    public PreservedQuest RestoreState => PreservedQuest;
}
