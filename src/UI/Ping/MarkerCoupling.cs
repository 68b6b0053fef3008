/*
 * Pairs a marker affiliation with a ping definition.
 */
using System;
using UI.ObjectMarker;

namespace UI.Ping
{
    [Serializable]
    public partial class MarkerCoupling
    {
        public ObjectMarkerData.EAffiliation affilitation;
        public PingDefinition ping;
    }
}
