using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The top-down gameplay screen: its counter objects.
    /// </summary>
    public static class TopDownGameplayUI
    {
        public static readonly List<GameObject> UICounters = new List<GameObject>();
    }
}
