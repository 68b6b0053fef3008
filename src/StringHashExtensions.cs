/// <summary>
/// A hash of a string that is the same on every machine and every run (FNV-1a over its UTF-16
/// code units), unlike string.GetHashCode.
/// </summary>
public static class StringHashExtensions
{
    public static int GetStableHashCode(this string text)
    {
        unchecked
        {
            uint hash = 2166136261;
            foreach (char c in text)
            {
                hash = (hash ^ c) * 16777619;
            }
            return (int)hash;
        }
    }
}
