using System.Collections.Generic;

namespace SYSALIN.Game.Scenarios.Actions
{
    public abstract partial class AbstractScenarioClassifierAction
    {
        /// <summary>
        /// The action's command name, as timers list and report it: its type's name.
        /// </summary>
        public virtual string Command => GetType().Name;

        /// <summary>
        /// The groups the action belongs to; a container action hands its own to its children.
        /// </summary>
        public List<string> groups;
    }
}
