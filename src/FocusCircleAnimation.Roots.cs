using UnityEngine.UIElements;

public partial class FocusCircleAnimation
{
    public const string FOCUS_ROOT_NAME = "focus";

    public FocusCircleAnimation()
    {
    }

    /// <summary>
    /// A pulse on the marker: its element named "focus" is the ring, else the marker itself.
    /// </summary>
    public FocusCircleAnimation(VisualElement markerRoot)
    {
        _markerRoot = markerRoot;
        focusRoot = markerRoot.Q(FOCUS_ROOT_NAME) ?? markerRoot;
    }
}
