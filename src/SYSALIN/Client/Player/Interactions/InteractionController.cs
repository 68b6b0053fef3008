using UnityEngine.Events;

namespace SYSALIN.Client.Player.Interactions
{
    /// <summary>
    /// The interaction side's shared notices: InteractModeChanged is raised with
    /// InteractionMode.Gamepad or InteractionMode.MouseKeyboard when the player switches between
    /// gamepad and mouse and keyboard.
    /// </summary>
    public class InteractionController
    {
        public static readonly InteractionController SharedInstance = new InteractionController();

        public readonly UnityEvent<InteractionMode> InteractModeChanged = new UnityEvent<InteractionMode>();
    }
}
