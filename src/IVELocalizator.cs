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

    /// <summary>
    /// The provider whose table the texts come from.
    /// </summary>
    ILocalizationProvider localizator { get; set; }

    /// <summary>
    /// The panel the localized element is shown in.
    /// </summary>
    LocalizatorPanel Panel { get; }

    /// <summary>
    /// Sets up and localizes the element, and hands back this localizator.
    /// </summary>
    IVELocalizator Initialize();
}
