using UnityEngine.UIElements;

public partial class MatchMakingMenu
{
    /// <summary>
    /// The player limit slider's changes, as they bubble up from it.
    /// </summary>
    public void OnPlayerLimitChangeEvent(ChangeEvent<int> evt)
    {
        OnPlayerLimitChanged(evt.newValue);
    }
}
