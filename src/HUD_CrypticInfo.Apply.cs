/// <summary>
/// The HUD's texts take on those of a connected core's timer and are switched off when it leaves.
/// </summary>
public partial class HUD_CrypticInfo
{
    /// <summary>
    /// True while the texts applied last are shown; false after Deactivate.
    /// </summary>
    public bool IsActive;

    /// <summary>
    /// Takes the activity, interacting and quitting texts of the given info and shows them; a
    /// missing info only switches the texts on.
    /// </summary>
    public void ApplyCrypticInfo(HUD_CrypticInfo info)
    {
        if (info != null && info != this)
        {
            ActivityInfo = info.ActivityInfo;
            InteractingInfo = info.InteractingInfo;
            QuittingInfo = info.QuittingInfo;
        }
        IsActive = true;
    }

    /// <summary>
    /// Stops showing the texts; they are kept for the next ApplyCrypticInfo.
    /// </summary>
    public void Deactivate()
    {
        IsActive = false;
    }
}
