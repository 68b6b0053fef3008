/// <summary>
/// The main menu's state as the network services report to it: the ping shown, the ping error,
/// quick play, and the region found.
/// </summary>
public partial class MainMenuService
{
    private static MainMenuService _instance;

    public static MainMenuService Instance => _instance ??= new MainMenuService();

    public float PingValue { get; private set; }

    public bool PingErrorShown { get; private set; }

    public bool QuickPlayActive { get; set; }

    public string FoundRegionText { get; private set; } = string.Empty;

    public void UpdatePingValue(float ping) => PingValue = ping;

    public void ShowPingErrorState() => PingErrorShown = true;

    public void HidePingErrorState() => PingErrorShown = false;

    public void CancelQuickPlay() => QuickPlayActive = false;

    public void UpdateTextFoundRegion(string region) => FoundRegionText = region ?? string.Empty;
}
