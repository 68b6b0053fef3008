using SYSALIN.Ship.Modules;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// The paint on a ship module, and the analytics of paint jobs.
    /// </summary>
    public class PaintModifier
    {
        /// <summary>
        /// Records that the paint of <paramref name="module"/> was looked at after a mod change.
        /// </summary>
        public static void AnalyticsTracker(CellModule module)
        {
            ClientAnalytics.Events.Add($"paint_tracked module={(module != null ? module.name : "none")}");
        }
    }
}
