using System;

namespace SYSALIN.Client.Audio
{
    /// <summary>
    /// The sector the client is in, as its ambience follows it: its id and the world effects of
    /// its current encounter. Kept as set by whoever enters a sector.
    /// </summary>
    public static class Sector
    {
        public static GUIDUnion GlobalGUID = GUIDUnion.InvalidGUID();

        public static readonly SectorDescriptorAdapter DescriptorAdapter = new SectorDescriptorAdapter();
    }

    /// <summary>
    /// What the sector's descriptor tells about it: the encounter running there.
    /// </summary>
    public class SectorDescriptorAdapter
    {
        public SectorEncounter CurrentEncounter = new SectorEncounter();
    }

    /// <summary>
    /// An encounter in a sector and the world effects it plays.
    /// </summary>
    public class SectorEncounter
    {
        public EventWorldEffectType[] Effects = Array.Empty<EventWorldEffectType>();
    }
}
