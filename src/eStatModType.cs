/// <summary>
/// How a player stat mod combines with the stat: a flat amount added, or a percent of the base.
/// </summary>
public enum eStatModType
{
    Flat,
    Percent
}
