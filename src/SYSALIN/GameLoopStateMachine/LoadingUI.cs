using RSG;

/// <summary>
/// The loading screen's blocking panel, which keeps the player's input away while a game loads.
/// </summary>
public class LoadingUI
{
    public static LoadingUI Instance { get; } = new LoadingUI();

    /// <summary>
    /// Takes the blocking panel away; with no panel shown here, the promise resolves at once.
    /// </summary>
    public IPromise HideBlockingPanel()
    {
        return Promise.Resolved();
    }
}
