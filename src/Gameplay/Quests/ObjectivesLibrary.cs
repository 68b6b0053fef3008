using System.Collections.Generic;
using SYSALIN.Game.Scenarios;

namespace Gameplay.Quests
{
    /// <summary>
    /// The objectives a generated quest holds, in the order they were added.
    /// </summary>
    public class ObjectivesLibrary
    {
        public readonly List<Objective> Objectives = new List<Objective>();

        public void AddObjective(Objective objective)
        {
            if (objective != null && !Objectives.Contains(objective))
            {
                Objectives.Add(objective);
            }
        }
    }
}
