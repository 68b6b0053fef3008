using System.Collections.Generic;
using Gameplay.Tags;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// Tags that stay with the players beyond one objective.
    /// </summary>
    public static class PersistentTagManager
    {
        public static readonly List<CsTag> Tags = new List<CsTag>();

        public static void AddTag(CsTag tag)
        {
            if (tag != null)
            {
                Tags.Add(tag);
            }
        }
    }
}
