namespace UI.Core
{
    /// <summary>
    /// The tooltip of the galaxy map's activate button: the context of the game mode it starts.
    /// </summary>
    public class ActivateButtonTooltipVE : ContextInfoTooltipVE
    {
    }
}
