/// <summary>
/// string.IsNullOrEmpty called on the string.
/// </summary>
public static class StringNullExtensions
{
    public static bool IsNullOrEmpty(this string text) => string.IsNullOrEmpty(text);
}
