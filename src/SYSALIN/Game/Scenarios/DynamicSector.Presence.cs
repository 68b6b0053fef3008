namespace SYSALIN.Game.Scenarios
{
    public partial class DynamicSector
    {
        /// <summary>
        /// True when a dynamic sector is assigned.
        /// </summary>
        public static implicit operator bool(DynamicSector dynamicSector) => !ReferenceEquals(dynamicSector, null);
    }
}
