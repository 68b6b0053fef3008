using SYSALIN.Client.Utils;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// Brings an object reference into a scenario as its dynamic content.
    /// </summary>
    public static class CsObjectReferenceLoading
    {
        /// <summary>
        /// Keeps the reference among the scenario's content, so it is resolved for as long as the
        /// scenario runs.
        /// </summary>
        public static void LoadDynamicContent(this CsObjectReference reference, IScenario scenario)
        {
            if (reference != null && scenario != null)
            {
                scenario.LoadDynamicContent((object)reference);
            }
        }
    }
}
