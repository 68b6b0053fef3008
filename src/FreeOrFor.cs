/// <summary>
/// How a shop item is had: free to print, or only in trade for other items.
/// </summary>
public enum FreeOrFor
{
    Free = 0,
    Trade,
}
