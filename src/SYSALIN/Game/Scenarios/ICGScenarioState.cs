/*
 * Reads a string property by player index and id; sets properties by id.
 */
namespace SYSALIN.Game.Scenarios
{
    public interface ICGScenarioState
    {
        string GetPlayerProperty(int player, string id);
        void SetProperty(string id, string value);
    }
}
