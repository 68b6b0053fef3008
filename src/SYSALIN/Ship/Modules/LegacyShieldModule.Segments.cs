using System.Linq;

namespace SYSALIN.Ship.Modules
{
    public partial class LegacyShieldModule
    {
        /// <summary>
        /// The outermost legacy shield module above this one; this module when it stands alone.
        /// </summary>
        public LegacyShieldModule Parent
        {
            get
            {
                var modules = GetComponentsInParent<LegacyShieldModule>(true);
                return modules.Length > 0 ? modules[modules.Length - 1] : this;
            }
        }

        /// <summary>
        /// The shield segments: the shield sockets of this module's part.
        /// </summary>
        public int SegmentCount => ctrlPart.Carrier.CarryableSockets.Count(socket => socket is LegacyShieldSocket);
    }
}
