using SYSALIN.Client.UI.ObjectiveMarker;

namespace UI.Ping
{
    public partial class MarkerCoupling
    {
        /// <summary>
        /// The marker a ping aims at, whose anchor gives the pinged plane, and the item that is
        /// pinged when the player picks it.
        /// </summary>
        public ObjectMarkerTransformProvider Marker;
        public PingableItem pingableItem;
    }
}
