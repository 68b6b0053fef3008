namespace SYSALIN.Space
{
    public partial class Faction
    {
        /// <summary>
        /// A faction tests true when it is set, as the map's station lookups read it.
        /// </summary>
        public static implicit operator bool(Faction faction) => faction != null;
    }
}
