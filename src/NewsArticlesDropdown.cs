using UnityEngine.UIElements;

/// <summary>
/// A dropdown of news articles, showing the articles of one category.
/// </summary>
public class NewsArticlesDropdown : VisualElement
{
    public enum Categories
    {
        None,
        Tally
    }

    public Categories Category { get; private set; }

    public void SetCategory(Categories category)
    {
        RemoveFromClassList(ClassOf(Category));
        Category = category;
        AddToClassList(ClassOf(category));
    }

    private static string ClassOf(Categories category) => "news-category--" + category.ToString().ToLowerInvariant();

    public new class UxmlFactory : UxmlFactory<NewsArticlesDropdown, UxmlTraits>
    {
    }
}
