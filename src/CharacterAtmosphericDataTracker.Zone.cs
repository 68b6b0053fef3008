using System;
using SYSALIN;
using SYSALIN.Graphics;

public partial class CharacterAtmosphericDataTracker
{
    private IDisposable _zoneSubscription;

    /// <summary>
    /// The occlusion zone of the ship the local player stands in, as published on EventController.
    /// </summary>
    public OcclusionZoneType CurrentOcclusionZoneType { get; private set; } = OcclusionZoneType.None;

    public void OnEnable()
    {
        _zoneSubscription = EventController.LocalPlayerShipZoneChanged.Subscribe(zone => CurrentOcclusionZoneType = zone);
    }

    public void OnDisable()
    {
        _zoneSubscription?.Dispose();
        _zoneSubscription = null;
    }
}
