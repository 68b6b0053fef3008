using SYSALIN.Space;

namespace SYSALIN.Client.Ship.Views
{
    public partial class Diode
    {
        /// <summary>
        /// The sector the diode's object is in; the client's sector when it belongs to no orbit
        /// object.
        /// </summary>
        public GameSessionSector sector
        {
            get
            {
                OrbitObject owner = GetComponentInParent<OrbitObject>();
                return owner != null && owner.Sector != null ? owner.Sector : GameSessionSector.ClientSector;
            }
        }
    }
}
