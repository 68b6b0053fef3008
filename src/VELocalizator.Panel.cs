using UnityEngine.UIElements;

/// <summary>
/// VELocalizator's panel, the one its element is on now, and its start.
/// </summary>
public abstract partial class VELocalizator<T>
{
    public LocalizatorPanel Panel => new LocalizatorPanel((ve as VisualElement)?.panel);

    /// <summary>
    /// Sets up and localizes the element, and hands back this localizator.
    /// </summary>
    public IVELocalizator Initialize()
    {
        Setup();
        Localize();
        return this;
    }
}
