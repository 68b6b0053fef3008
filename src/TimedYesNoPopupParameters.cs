/// <summary>
/// Carries a yes/no popup's body and button texts plus a countdown length in seconds, which
/// TimedYesNoPopup.Setup reads through CountdownTime; the three texts go to the base constructor,
/// and the countdown sits in a public field that can still be changed after construction.
/// </summary>
public class TimedYesNoPopupParameters : YesNoPopupParameters
{
    public float countdownTime;

    public float CountdownTime { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)] get { return countdownTime; } }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public TimedYesNoPopupParameters(string bodyText,
                                     string yesButtonText,
                                     string noButtonText,
                                     float countdownTime) : base(bodyText, yesButtonText, noButtonText)
    {
        this.countdownTime = countdownTime;
    }
}
