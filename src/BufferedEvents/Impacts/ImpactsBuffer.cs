namespace BufferedEvents.Impacts
{
    /// <summary>
    /// The buffer of hits that the scene's EventBuffersManager lists under ImpactData; the impact
    /// processors read their events from it.
    /// </summary>
    public class ImpactsBuffer : EventBuffer<ImpactsBuffer, ImpactData>
    {
    }
}
