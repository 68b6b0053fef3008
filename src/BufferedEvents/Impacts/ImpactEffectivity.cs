/*
 * Five grades ordered best first: Great is 0, Awful is 4.
 */
namespace BufferedEvents.Impacts
{
    public enum ImpactEffectivity
    {
        Great,
        Good,
        Average,
        Bad,
        Awful
    }
}
