public partial class GameSessionSector
{
    /// <summary>
    /// The sector definition this sector was generated from; sectors sharing one are not linked on
    /// the astral map.
    /// </summary>
    public Code.Gameplay.Sector original_definition => Definition;
}
