using UnityEngine.UIElements;

public abstract partial class HUDElement
{
    /// <summary>
    /// The UI document this HUD element builds its elements in.
    /// </summary>
    public UIDocument ui;
}
