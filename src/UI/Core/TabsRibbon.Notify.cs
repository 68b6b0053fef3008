public partial class TabsRibbon
{
    /// <summary>
    /// Opens the tab; OnTabSelection is raised only when notify is true.
    /// </summary>
    public void SetActiveTab(int index, bool notify)
    {
        bool finishCallback = _finishCallback;
        _finishCallback = notify;
        try
        {
            SetActiveTab(index);
        }
        finally
        {
            _finishCallback = finishCallback;
        }
    }
}
