using System;

namespace SYSALIN.Client.UI.Ingame
{
    /// <summary>
    /// Values have gaps. New categories need unused numbers that keep the ordering intended.
    /// </summary>
    public enum HUDElementCategory
    {
        BootUp = 100, // Boot up after game stuff loads
        CoreElement = 101, // Client Core Element
        PlayerStatus = 103, // Player is always in a specific character cloning state.
        MissionElement = 105, // Mission updates are whichever task state the mission has
        ShipResources = 108, // Changes based on events that happen and triggered by health of ship
        ShipData = 110, // Last data coming into ship
        CoopType = 111, // Hints on how to play with other players
        ChatAndEventLog = 112, // Text Log of player talk and ship events
        Hints = 117, // Unique Event as play through mission. Dialog from ai later.
        MovementHintGizmo = 121, // New Guid changes based on play state and movement.
        GameplayGizmos = 122,
        /// <summary>
        /// Hub and LastStand sit far above the other values.
        /// </summary>
        Hub = 777,
        LastStand = 1002,
    }
}
