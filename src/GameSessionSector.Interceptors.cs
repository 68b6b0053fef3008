using System.Linq;
using SYSALIN.Space;

public partial class GameSessionSector
{
    /// <summary>
    /// Whether an NPC interceptor's jump concerns this sector.
    /// </summary>
    public bool NpcInterceptorPresent;

    /// <summary>
    /// The sector's gate of the given orbit object id that jumps pass through; null when the sector
    /// has no such gate.
    /// </summary>
    public Gate GetPassthroughGate(int gateId)
    {
        return spaceObjects.OfType<Gate>().FirstOrDefault(gate => gate != null && gate.Id == gateId);
    }
}
