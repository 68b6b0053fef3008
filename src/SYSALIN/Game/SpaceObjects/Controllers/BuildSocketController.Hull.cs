using SYSALIN.Ship.Hull;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    public partial class BuildSocketController
    {
        /// <summary>
        /// The hull the controller's sockets sit on (the first socket that has one), else the
        /// hull above the controller; null when there is none.
        /// </summary>
        public ShipHull AttachedHull
        {
            get
            {
                if (Sockets != null)
                {
                    foreach (var socket in Sockets)
                    {
                        if (socket != null && socket.AttachedHull != null)
                            return socket.AttachedHull;
                    }
                }
                return GetComponentInParent<ShipHull>();
            }
        }
    }
}
