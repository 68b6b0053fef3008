using Client.Player.Interactions;

namespace UI.Popup
{
    /// <summary>
    /// The texts of a confirm popup as a context asset: its header is the title, its body the message.
    /// </summary>
    public class ConfirmContext : ContextInfo
    {
        public string Title => HeaderText;

        public string Body => BodyText;
    }
}
