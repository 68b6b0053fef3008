using FMODUnity;

/// <summary>
/// The menus' sound effects.
/// </summary>
public class MenuSfxManager
{
    public const string ConfirmPurchaseEvent = "event:/SFX/UI/UI_Confirm_Purchase";

    private static MenuSfxManager _instance;

    public static MenuSfxManager Instance => _instance ??= new MenuSfxManager();

    public int Played { get; private set; }

    /// <summary>
    /// Plays the confirm sound (used for confirmed lobby changes too).
    /// </summary>
    public void PlayConfirmPurchase()
    {
        Played++;
        RuntimeManager.PlayOneShot(ConfirmPurchaseEvent);
    }
}
