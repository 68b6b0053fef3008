/*
 * Five grades ordered worst first: Awful is 0, Great is 4, the reverse of effectivity.
 */
namespace BufferedEvents.Impacts
{
    public enum ImpactIntensity
    {
        Awful,
        Bad,
        Normal,
        Good,
        Great
    }
}
