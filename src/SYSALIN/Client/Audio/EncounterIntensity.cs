/*
 * Encounter levels; None is 0 and the default, Unknown last at 5.
 */
namespace SYSALIN.Client.Audio
{
    public enum EncounterIntensity
    {
        None,
        Danger,
        Combat,
        Empty,
        Ambient,
        Unknown,
    }
}
