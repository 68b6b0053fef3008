/*
 * Adds one progress each time the local player grabs an item being scooped; the handler is removed
 * before being added so repeated loads leave a single subscription.
 */
using SYSALIN.Game;

public class PlayerMetricGrabItemBeingScoopedLocal : PlayerMetric
{
    public override void OnLoad()
    {
        PlayerEvents.OnGrabbedItemBeingScooped -= OnGrabbedItemBeingScooped;
        PlayerEvents.OnGrabbedItemBeingScooped += OnGrabbedItemBeingScooped;
    }

    public override void OnUnload()
    {
        PlayerEvents.OnGrabbedItemBeingScooped -= OnGrabbedItemBeingScooped;
    }

    public void OnGrabbedItemBeingScooped()
    {
        AddProgress(1);
    }
}
