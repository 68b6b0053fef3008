/// <summary>
/// Holds the three texts a yes/no popup shows: the body, the accept label and the decline label.
/// The constructor stores them as given, and YesNoPopup.Setup and TimedYesNoPopup.Setup read them
/// through get-only properties. The backing fields are public, so the texts can still be changed
/// after construction, and null values are kept as they are.
/// </summary>
public class YesNoPopupParameters : AbstractPopupParameters
{
    public string bodyText;
    public string yesButtonText;
    public string noButtonText;

    public string BodyText { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)] get { return bodyText; } }
    public string YesButtonText { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)] get { return yesButtonText; } }
    public string NoButtonText { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)] get { return noButtonText; } }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public YesNoPopupParameters(string bodyText,
                                string yesButtonText,
                                string noButtonText)
    {
        this.bodyText = bodyText;
        this.yesButtonText = yesButtonText;
        this.noButtonText = noButtonText;
    }
}
