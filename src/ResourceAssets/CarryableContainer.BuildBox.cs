using SYSALIN.Ship.Object;

namespace ResourceAssets
{
    public partial class CarryableContainer
    {
        /// <summary>
        /// The def of the composite weapon build box; null while the container lists none.
        /// </summary>
        public CarryableDef GetWeaponBuildBox()
        {
            foreach (CarryableDef def in Assets)
            {
                if (def != null && def.resource is CompositeWeaponBuildBox)
                {
                    return def;
                }
            }

            return null;
        }
    }
}
