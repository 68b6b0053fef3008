using System.Collections.Generic;
using Code.Gameplay;

namespace SYSALIN
{
    /// <summary>
    /// The map entries of sectors: the points placed in each.
    /// </summary>
    public static class SectorService
    {
        /// <summary>
        /// The sector's placed points; none when the reference holds no sector.
        /// </summary>
        public static IEnumerable<Sector.SectorPointReference> GetMapEntries(AssetRef asset)
        {
            var sector = asset?.Asset as Sector;
            if (sector == null || sector.sectorPoints == null)
                return new List<Sector.SectorPointReference>();
            return sector.sectorPoints;
        }

        /// <summary>
        /// A short tag for the entry's point: the first three letters of its name, in capitals.
        /// </summary>
        public static string CategoryAbbreviation(this Sector.SectorPointReference entry)
        {
            string name = entry?.sectorPoint != null ? entry.sectorPoint.name : string.Empty;
            return (name.Length > 3 ? name.Substring(0, 3) : name).ToUpperInvariant();
        }
    }
}
