using System;

namespace ToolClasses
{
    /// <summary>
    /// OdinsGarden's floating text of alloy and biomass changes.
    /// </summary>
    public static partial class OdinsGarden
    {
        /// <summary>
        /// Raised with the reason of each alloy or biomass change shown as floating text.
        /// </summary>
        public static event Action<string> BiomassAlloyText;

        public static void OnBiomassAlloyTextEvent(string reason)
        {
            BiomassAlloyText?.Invoke(reason);
        }
    }
}
