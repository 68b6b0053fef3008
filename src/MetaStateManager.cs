using System;
using System.Collections.Generic;

/// <summary>
/// Holds the player's progression that outlives play sessions, such as the hints already seen.
/// </summary>
public class MetaStateManager
{
    private static MetaStateManager s_Instance;

    public static MetaStateManager Instance => s_Instance ??= new MetaStateManager();

    public MetaProgression CurrentProgression = new MetaProgression();

    /// <summary>
    /// What the player has done across play sessions.
    /// </summary>
    [Serializable]
    public class MetaProgression
    {
        /// <summary>
        /// The ids of the hints shown once in a lifetime that the player has seen.
        /// </summary>
        public List<long> HintsSeen = new List<long>();
    }
}
