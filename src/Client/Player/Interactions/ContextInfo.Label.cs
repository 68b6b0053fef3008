namespace Client.Player.Interactions
{
    /// <summary>
    /// The header as a marker label.
    /// </summary>
    public partial class ContextInfo
    {
        public string Label => HeaderText;
    }
}
