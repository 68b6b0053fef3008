using System.Collections.Generic;
using SYSALIN.Client.Ship.Interactions;

public partial class EnvironmentInteract
{
    /// <summary>
    /// The activator an interaction is opened with (the character's abilities and states to
    /// switch on while it lasts).
    /// </summary>
    public IAbilityActivator MainAbilityActivator;

    /// <summary>
    /// Logs the ship's interaction points and which can be clicked, when the ability is stopped.
    /// </summary>
    public void LogShipInteractions(List<ClickerInteractable> interactions)
    {
        if (interactions == null)
        {
            return;
        }
        foreach (var interaction in interactions)
        {
            if (interaction == null)
            {
                continue;
            }
            UnityEngine.Debug.Log($"{nameof(EnvironmentInteract)} interaction {interaction.name}: clickable {interaction.isClickable}");
        }
    }
}
