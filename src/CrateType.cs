/// <summary>
/// How a crate for sale is made up: a standard one, one with a unique pack added, or one made
/// for another crate.
/// </summary>
public enum CrateType
{
    Standard,
    Unique,
    Specialty
}
