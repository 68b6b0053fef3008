using System.Runtime.CompilerServices;

namespace SYSALIN.Game.Scenarios
{
    public partial class DynamicSector
    {
        public DynamicSector()
        {
        }

        /// <summary>
        /// A dynamic sector that already holds its sector.
        /// </summary>
        public DynamicSector(GameSessionSector sector)
        {
            this.sector = sector;
        }
    }

    /// <summary>
    /// Resolving a dynamic sector when a scenario loads its dynamic content.
    /// </summary>
    public static class DynamicSectorLoading
    {
        /// <summary>
        /// Looks the sector up for the scenario (see DynamicSectorExtensions.Load); a sector set
        /// directly, with nothing to look up, is kept.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LoadDynamicContent(this DynamicSector dynamicSector, IScenario scenario)
        {
            dynamicSector.Load(scenario as BaseScenario);
        }
    }
}
