public partial class MatchmakingRoom
{
    /// <summary>
    /// True while this room is the one selected in the room list.
    /// </summary>
    public bool Selected { get; private set; }

    public void OnSelected()
    {
        Selected = true;
    }

    public void OnDeselected()
    {
        Selected = false;
    }
}
