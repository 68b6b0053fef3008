using UnityEngine;

namespace SYSALIN.Client.Ship.Interactions
{
    /// <summary>
    /// Sent on the EventManager when the environment-interact ability starts an interaction.
    /// </summary>
    public class EnvironmentInteractionEventArgs
    {
        public readonly ClickerInteractable Interactable;

        public EnvironmentInteractionEventArgs(ClickerInteractable interactable)
        {
            Interactable = interactable;
        }
    }

    /// <summary>
    /// Which nav computer station an event is about; None means all of them.
    /// </summary>
    public enum NavComputerType
    {
        None
    }

    /// <summary>
    /// Sent on the EventManager to the ship's nav computer stations; EventName says what happens
    /// (e.g. StationScalingWithGlobeStop: stop every station's global-position scaler).
    /// </summary>
    public class NavComputerEventArgs
    {
        public readonly SYSALIN.Space.SpaceCraft Ship;
        public readonly NavComputerType Type;
        public readonly Transform Station;
        public string EventName;

        public NavComputerEventArgs(SYSALIN.Space.SpaceCraft ship, NavComputerType type, Transform station)
        {
            Ship = ship;
            Type = type;
            Station = station;
        }
    }
}
