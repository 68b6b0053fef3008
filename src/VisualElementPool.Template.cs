using UnityEngine.UIElements;

/// <summary>
/// VisualElementPool made from its template, with the engine's default pool sizes.
/// </summary>
public partial class VisualElementPool
{
    public const int DEFAULT_POOL_SIZE = 10;
    public const int MAX_POOL_SIZE = 10000;

    public VisualElementPool()
    {
    }

    /// <summary>
    /// A pool that makes its elements from the template.
    /// </summary>
    public VisualElementPool(VisualTreeAsset template)
    {
        _visualElementToInstantiate = template;
        _defaultPoolSize = DEFAULT_POOL_SIZE;
        _maxPoolSize = MAX_POOL_SIZE;
    }
}
