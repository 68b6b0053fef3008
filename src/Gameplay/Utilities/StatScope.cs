using System;

namespace Gameplay.Utilities
{
    /// <summary>
    /// Which stats a change reaches: the holder's own stats, the stats filed under its tags, or
    /// both.
    /// </summary>
    [Flags]
    public enum StatScope
    {
        None = 0,
        Self = 1,
        Tag = 2
    }
}
