using System;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// An object a mission asks for from outside: by the kind of request, the asset named for that
    /// kind.
    /// </summary>
    public class CsExternalRequest : AbstractCloneStarObject
    {
        public enum ERequestType
        {
            StellarObject,
            DangerType,
            ObjectType,
            BeaconType,
            EntityName,
            SpaceStation,
            EntityType,
            ShipName,
            ShipType,
        }

        /// <summary>
        /// An asset a request names, by its guid text.
        /// </summary>
        [Serializable]
        public class RequestRef
        {
            public string Guid = string.Empty;
        }

        public ERequestType RequestType;

        public RequestRef StellarObject = new RequestRef();
        public RequestRef DangerType = new RequestRef();
        public RequestRef ObjectType = new RequestRef();
        public RequestRef BeaconType = new RequestRef();
        public RequestRef EntityName = new RequestRef();
        public RequestRef SpaceStation = new RequestRef();
        public RequestRef EntityType = new RequestRef();
        public RequestRef ShipName = new RequestRef();
        public RequestRef ShipType = new RequestRef();
    }
}
