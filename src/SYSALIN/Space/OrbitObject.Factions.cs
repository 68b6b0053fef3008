using SYSALIN.Ship.Modules.Weapons;

namespace SYSALIN.Space
{
    public partial class OrbitObject : IFactionHolder
    {
        /// <summary>
        /// Whether the object goes under the faction's name: it belongs to that faction.
        /// </summary>
        public bool IsFriendlyName(int faction)
        {
            return Faction == faction;
        }
    }
}
