/// <summary>
/// Flags used as numbers: 1 for true, 0 for false.
/// </summary>
public static class BoolConversionExtensions
{
    public static int ToInt(this bool value) => value ? 1 : 0;
}
