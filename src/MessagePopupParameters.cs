/// <summary>
/// The body text of a MessagePopup.
/// </summary>
public class MessagePopupParameters : AbstractPopupParameters
{
    public string bodyText;

    public string BodyText => bodyText;

    public MessagePopupParameters(string bodyText)
    {
        this.bodyText = bodyText;
    }
}
