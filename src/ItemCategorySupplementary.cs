/// <summary>
/// A finer grouping inside a shop category; utility items are the only ones listed among the
/// tools and gadgets.
/// </summary>
public enum ItemCategorySupplementary
{
    None = 0,
    Utility,
}
