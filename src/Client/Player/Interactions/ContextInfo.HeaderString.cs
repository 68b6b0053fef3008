namespace Client.Player.Interactions
{
    public partial class ContextInfo
    {
        /// <summary>
        /// The header text as the codex lists it.
        /// </summary>
        public DefaultableLocalizedString headerString => headerTextDefaultable;
    }
}
