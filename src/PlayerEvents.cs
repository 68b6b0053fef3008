using System;

/// <summary>
/// Local player events that the player metrics listen to; whoever sees the event happen invokes it.
/// </summary>
public static class PlayerEvents
{
    public static Action OnLocalPlayerReady;
    public static Action OnPlayerShipSet;
    public static Action OnJetpackDash;
    public static Action OnGrabbedItemBeingScooped;
    public static Action<PlayerMetric, int> OnMetricProgressChange;
}
