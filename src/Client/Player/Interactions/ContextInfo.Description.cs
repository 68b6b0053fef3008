namespace Client.Player.Interactions
{
    /// <summary>
    /// The body text as an item list's description.
    /// </summary>
    public partial class ContextInfo
    {
        public string Description => BodyText;
    }
}
