
/// <summary>
/// Seven static string fields, one named for each area, none assigned here.
/// </summary>
public static class DFilter
{
    public static string Photon;
    public static string GameState;
    public static string Scenario;
    public static string Quests;
    public static string Missions;
    public static string Interactions;
    public static string Audio;
}
