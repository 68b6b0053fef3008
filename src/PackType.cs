/// <summary>
/// The kinds of pack a crate opens into.
/// </summary>
public enum PackType
{
    Standard,
    Unique,
    Specialty
}
