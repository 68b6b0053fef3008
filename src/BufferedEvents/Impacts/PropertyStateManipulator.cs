using UnityEngine.UIElements;

/// <summary>
/// Puts its element in a property state (ElementState) while attached: the element carries the
/// state's class until the manipulator is removed. TransitionStateAtNextFrame moves it on.
/// </summary>
public class PropertyStateManipulator<T> : Manipulator where T : VisualElement
{
    /// <summary>
    /// The state put on the element when the manipulator is attached.
    /// </summary>
    public ElementState InitialState;

    public PropertyStateManipulator(ElementState initialState)
    {
        InitialState = initialState;
    }

    /// <summary>
    /// The element as the type the manipulator is made for; null when it is another type.
    /// </summary>
    public T Element => target as T;

    public override void RegisterCallbacksOnTarget()
    {
        ElementStateExtensions.Track(target, this);
        target.SetElementState(InitialState);
    }

    public override void UnregisterCallbacksFromTarget()
    {
        target.ClearElementState();
        ElementStateExtensions.Untrack(target, this);
    }
}
