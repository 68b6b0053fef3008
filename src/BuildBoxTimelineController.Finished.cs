/// <summary>
/// The timeline's end once the box is done: the current playable stops and the timeline hides,
/// as it started hidden.
/// </summary>
public partial class BuildBoxTimelineController
{
    public void SetFinishedState()
    {
        CompleteCurrentPlayable();
        gameObject.SetActive(false);
    }
}
