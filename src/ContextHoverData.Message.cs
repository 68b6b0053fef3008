/// <summary>
/// Hover data that travels as a message: the hovered element's parent, the kind of message to
/// send and the context it carries.
/// </summary>
public partial class ContextHoverData
{
    public UnityEngine.UIElements.VisualElement parent;

    public System.Type messageType;

    /// <summary>
    /// What the message hands along as its data.
    /// </summary>
    public object context;
}
