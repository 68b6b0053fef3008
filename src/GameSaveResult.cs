/// <summary>
/// The answer of the platform to a save request; isDone is set once the platform has finished.
/// </summary>
public struct GameSaveResult
{
    public bool isDone;
    public bool success;
}
