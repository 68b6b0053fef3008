/// <summary>
/// HoldClickerInteractable turned on and off as a button.
/// </summary>
public partial class HoldClickerInteractable
{
    /// <summary>
    /// Makes the button clickable or not and tells the listeners of canBeClicked.
    /// </summary>
    public void SetButtonState(bool clickable)
    {
        isClickable = clickable;
        canBeClicked?.Invoke(clickable);
    }
}
