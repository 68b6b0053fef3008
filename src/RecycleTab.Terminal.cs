/// <summary>
/// RecycleTab as the fabricator terminal drives it.
/// </summary>
public partial class RecycleTab
{
    /// <summary>
    /// Shows the item in the socket again, with its costs worked out anew.
    /// </summary>
    public void Refresh()
    {
        SocketChanged(_currentItem);
    }
}
