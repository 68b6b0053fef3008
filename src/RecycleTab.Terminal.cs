using UnityEngine.UIElements;

/// <summary>
/// RecycleTab as the fabricator terminal drives it.
/// </summary>
public partial class RecycleTab
{
    /// <summary>
    /// Opens the tab and binds its auto-recycle toggle to AutoRecycleChanged.
    /// </summary>
    public override void OnEnter()
    {
        base.OnEnter();
        _autoRecycleToggle ??= root.Q<Toggle>("AutoRecycle");
        _autoRecycleToggle.RegisterValueChangedCallback(AutoRecycleChanged);
    }

    /// <summary>
    /// Shows the item in the socket again, with its costs worked out anew.
    /// </summary>
    public void Refresh()
    {
        SocketChanged(_currentItem);
    }
}
