/*
 * Names the hub spots a flow marker can target, with fixed int values.
 */
using Client.Player;

public enum EHubFlowMarkerTarget : int
{
    LoadoutTerminal = 0,
    GalaxyMap = 1,
    Seats = 2,
    Perks = 3,
}
