public partial class GameSessionSector
{
    /// <summary>
    /// Who controls the sector (no faction until something sets it), telling its listeners when
    /// it changes.
    /// </summary>
    public readonly EventVariable<FactionEnum> controlState = new EventVariable<FactionEnum>();
}
