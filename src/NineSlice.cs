using UnityEngine.UIElements;

/// <summary>
/// A frame drawn from a nine-sliced image: the image element "NineSliceImage" stretched over the
/// element's box.
/// </summary>
public class NineSlice : VisualElement
{
    public new class UxmlFactory : UxmlFactory<NineSlice> { }

    public NineSlice()
    {
        Add(new Image { name = "NineSliceImage" });
    }
}
