public partial class CharacterAtmosphericDataTracker
{
    /// <summary>
    /// The hazardous section the character is in; empty while in none.
    /// </summary>
    public HazardousSectionRef CurrentSection;

    public bool IsInsideHazardousSection => CurrentSection.Resolve() != null;
}
