namespace Gameplay
{
    /// <summary>
    /// The kinds of hazard a ship or sector can be under.
    /// </summary>
    public enum HazardType
    {
        PowerOverLoad
    }
}
