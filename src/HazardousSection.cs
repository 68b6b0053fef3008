/// <summary>
/// A stretch of hazardous environment the character can be inside: icy (cold) or, when not
/// icy, hot.
/// </summary>
[System.Serializable]
public class HazardousSection
{
    public bool _isIcyBiome;
}

/// <summary>
/// A reference to the hazardous section the character is in; it resolves to null when there is
/// none.
/// </summary>
public struct HazardousSectionRef
{
    public HazardousSection Section;

    public HazardousSectionRef(HazardousSection section)
    {
        Section = section;
    }

    public HazardousSection Resolve() => Section;
}
