using System.Collections.Generic;

namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// An event of a run's event line, with the hazards it will bring.
    /// </summary>
    public class SessionEvent
    {
        public List<HazardCondition> Conditions = new List<HazardCondition>();

        /// <summary>
        /// The name of the event's class, as the event line is searched by.
        /// </summary>
        public string ClassName => GetType().Name;

        public void AddCondition(HazardCondition condition)
        {
            Conditions.Add(condition);
        }
    }
}
