using Gameplay.Helm;
using SYSALIN.Game;
using SYSALIN.Graphics;
using SYSALIN.Ship;
using SYSALIN.Ship.Object;

namespace SYSALIN
{
    /// <summary>
    /// Game-wide hub of local events that views listen to: the player's ship zone, the external
    /// camera, lifeform states and objects entering or leaving open space.
    /// </summary>
    public static class EventController
    {
        public static readonly HubEvent<OcclusionZoneType> LocalPlayerShipZoneChanged = new HubEvent<OcclusionZoneType>();
        public static readonly HubEvent<ShipExternalCamera.CameraType> ShipExternalViewToggle = new HubEvent<ShipExternalCamera.CameraType>();
        public static readonly HubEvent PlayerShipDeathInitiated = new HubEvent();
        public static readonly HubEvent<ILifeform, LifeState, DeathCause> LifeformStateChanged = new HubEvent<ILifeform, LifeState, DeathCause>();
        public static readonly HubEvent<IEnvironmentalObject> ObjectEnteredSpace = new HubEvent<IEnvironmentalObject>();
        public static readonly HubEvent<IEnvironmentalObject> ObjectLeftSpace = new HubEvent<IEnvironmentalObject>();
    }
}
