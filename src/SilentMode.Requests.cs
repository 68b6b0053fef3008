using SYSALIN.Space;

public partial class SilentMode
{
    /// <summary>
    /// A click on the switch: silent mode goes on, or off again when it is on.
    /// </summary>
    public void StateSwitchRequested()
    {
        ToggleState();
    }

    /// <summary>
    /// This client runs the ship on its own (the offline room's master), so the state is applied
    /// at once.
    /// </summary>
    public void StateSwitchRequested(SilentModeState state)
    {
        OwnerApplySilentModeState(state);
    }

    /// <summary>
    /// Takes the variance mods off the ship's stats.
    /// </summary>
    public void RemoveSilentModeMods()
    {
        OrbitObject ship = GetComponentInParent<OrbitObject>();
        if (ship != null && ship.Stats != null)
        {
            ship.Stats.RemoveModifier(_modSource);
        }
        switchClicker?.addButton?.RemoveModCheck();
    }
}
