/// <summary>
/// PRNG's numbers in a range.
/// </summary>
public partial class PRNG
{
    /// <summary>
    /// A float from min (included) to max (excluded); min when the two are equal.
    /// </summary>
    public float Range(float min, float max)
    {
        return min + NextFloat() * (max - min);
    }
}
