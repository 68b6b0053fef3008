/// <summary>
/// The multi-function display of the player's HUD and what it shows.
/// </summary>
public static class MFDUI
{
    public enum MFDContent
    {
        Off = 0,
        Map,
        Status,
    }

    public static MFDContent ActiveMFDContent = MFDContent.Off;
}
