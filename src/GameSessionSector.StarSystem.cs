/// <summary>
/// GameSessionSector's star system, by the name the metrics read it.
/// </summary>
public partial class GameSessionSector
{
    /// <summary>
    /// The star system in the scene; null when there is none.
    /// </summary>
    public StarSystem StarSystem => GetStarSystem();
}
