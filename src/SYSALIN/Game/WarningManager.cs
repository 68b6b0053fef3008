using System.Collections.Generic;

namespace SYSALIN.Game
{
    /// <summary>
    /// Collects the warning triggers raised during the session, in the order they were raised.
    /// </summary>
    public partial class WarningManager
    {
        private readonly List<string> _triggeredWarnings = new List<string>();

        /// <summary>
        /// Adds the named trigger to the warnings raised so far.
        /// </summary>
        public void AddTriggerToWarnings(string trigger)
        {
            if (!string.IsNullOrEmpty(trigger))
            {
                _triggeredWarnings.Add(trigger);
            }
        }
    }
}
