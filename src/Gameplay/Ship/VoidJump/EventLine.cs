using System.Collections.Generic;

namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// The events waiting ahead in a run, in order.
    /// </summary>
    public class EventLine
    {
        public List<SessionEvent> Events = new List<SessionEvent>();
    }
}
