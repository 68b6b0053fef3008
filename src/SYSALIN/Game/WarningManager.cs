using System.Collections.Generic;
using SYSALIN.Client;

namespace SYSALIN.Game
{
    /// <summary>
    /// Collects the warning triggers raised during the session, in the order they were raised, and
    /// passes each on the view bus to the ship status events that voice and log it.
    /// </summary>
    public partial class WarningManager
    {
        /// <summary>
        /// Raised by the radiation pulse when its buildup begins.
        /// </summary>
        public const string RadiationBuildupTrigger = "RadiationEffectWarning0";

        private readonly List<string> _triggeredWarnings = new List<string>();

        /// <summary>
        /// Adds the named trigger to the warnings raised so far. A registered warning line (the
        /// near-sun temperature lines) goes out as the near-sun temperature warning with its index
        /// among the registered lines; the radiation buildup trigger as the pulse's buildup warning.
        /// </summary>
        public void AddTriggerToWarnings(string trigger)
        {
            if (string.IsNullOrEmpty(trigger))
            {
                return;
            }

            _triggeredWarnings.Add(trigger);
            var viewBus = ViewEventBus.Instance;
            if (viewBus == null)
            {
                return;
            }

            var lineIndex = registeredWarningLines.IndexOf(trigger);
            if (lineIndex >= 0)
            {
                viewBus.OnNearSunTemperatureWarning?.Publish(lineIndex);
            }
            else if (trigger == RadiationBuildupTrigger)
            {
                viewBus.OnRadiationPulseArrivalBuildup?.Publish();
            }
        }
    }
}
