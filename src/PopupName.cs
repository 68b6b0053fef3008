/// <summary>
/// The main menu's popups.
/// </summary>
public enum PopupName
{
    ClosedAlphaEUA
}
