using UnityEngine.UIElements;

/// <summary>
/// RecycleTab as the fabricator terminal drives it.
/// </summary>
public partial class RecycleTab
{
    /// <summary>
    /// Opens the tab, binds its socket display and its auto-recycle toggle to AutoRecycleChanged.
    /// </summary>
    public override void OnEnter()
    {
        base.OnEnter();
        _socket ??= GenericContextInfoDisplayer.Of(root.Q<VisualElement>("Socket"));
        _socketIcon ??= _socket.icon;
        _alloyCost ??= _socket.body.Q<Label>("alloyCost");
        _autoRecycleToggle ??= root.Q<Toggle>("AutoRecycle");
        _autoRecycleToggle.RegisterValueChangedCallback(AutoRecycleChanged);
    }

    /// <summary>
    /// The item in the socket can be recycled: the tab's action recycles it.
    /// </summary>
    public void Refresh()
    {
        OnActionRequested = () => data.RecycleNow(_currentItem);
    }
}
