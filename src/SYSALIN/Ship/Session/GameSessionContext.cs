namespace SYSALIN.Ship
{
    /// <summary>
    /// What the session's parts share: the view and model event buses, the crew ship's state,
    /// and the space objects by id.
    /// </summary>
    public class GameSessionContext
    {
        public readonly NamedEventBus viewEventBus = new NamedEventBus();
        public readonly NamedEventBus modelEventBus = new NamedEventBus();
        public readonly ShipSessionState shipState = new ShipSessionState();
        public readonly SpaceObjectManifest spaceObjectManifest = new SpaceObjectManifest();
    }
}
