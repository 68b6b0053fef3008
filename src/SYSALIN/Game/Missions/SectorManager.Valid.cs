namespace SYSALIN.Game.Missions
{
    public static partial class SectorManager
    {
        /// <summary>
        /// True for a sector that is there.
        /// </summary>
        public static bool IsValid(GameSessionSector sector) => sector != null;
    }
}
