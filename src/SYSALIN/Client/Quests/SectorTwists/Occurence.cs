/*
 * Two timing modes for sector twists; Constant, value 0, is the default.
 */
using System;

namespace SYSALIN.Client.Quests.SectorTwists
{
    [Serializable]
    public enum Occurence
    {
        Constant,
        Interval
    }
}
