/// <summary>
/// A UI element that localizes its own texts.
/// </summary>
public interface IVELocalizator
{
    /// <summary>
    /// Setup comes before Localize.
    /// </summary>
    void Setup();
    void Localize();
}
