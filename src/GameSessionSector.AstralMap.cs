public partial class GameSessionSector
{
    /// <summary>
    /// The sector definition this sector was generated from; sectors sharing one are not linked on
    /// the astral map.
    /// </summary>
    public Code.Gameplay.Sector original_definition => Definition;

    /// <summary>
    /// The settings of the solar system the sector lies in; null while its definition has none.
    /// </summary>
    public Code.Gameplay.SolarSystemSettings system_mod => Definition != null && Definition.ParentSolarSystem != null ? Definition.ParentSolarSystem._system : null;
}
