using UnityEngine.UIElements;

public partial class StateVE
{
    /// <summary>
    /// The element (from a UXML tree) that carries this StateVE's state classes as well; null for
    /// a StateVE that is itself in the tree.
    /// </summary>
    public VisualElement stateTarget;

    /// <summary>
    /// Drives the state classes of an existing element, starting with the given state on.
    /// </summary>
    public StateVE(VisualElement target, string initialState)
    {
        stateTarget = target;
        if (!string.IsNullOrEmpty(initialState))
            SetClassState(initialState, initialState);
    }
}
