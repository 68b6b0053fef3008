public static partial class Globals
{
    /// <summary>
    /// How many ranks the favor menu lists (ranks 0 to _MAX_RANK - 1).
    /// </summary>
    public static int _MAX_RANK = 50;
}
