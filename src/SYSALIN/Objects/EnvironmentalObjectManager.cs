using SYSALIN.Client;
using SYSALIN.Network;

namespace SYSALIN.Ship
{
    /// <summary>
    /// The bus keys on which environmental objects are announced as they enter and leave space
    /// (the ship's space: a player boarding or leaving the ship), and their announcement.
    /// </summary>
    public static class EnvironmentalObjectManager
    {
        public const string EVENT_OBJECT_ENTERED_SPACE = "EnvironmentalObjectManager.ObjectEnteredSpace";
        public const string EVENT_OBJECT_LEFT_SPACE = "EnvironmentalObjectManager.ObjectLeftSpace";

        /// <summary>
        /// Announces that the object came into the ship's space, to the listeners of every kind:
        /// the model bus's channel, both buses' keys and the game-wide event, and for the local
        /// player, who carries the camera, the message hub's camera event.
        /// </summary>
        public static void ObjectEnteredSpace(IEnvironmentalObject environmentalObject)
        {
            var modelBus = UnityEngine.Object.FindObjectOfType<ModelEventBus>();
            modelBus?.OnObjectEnteredSpace?.Publish(environmentalObject);
            modelBus?.Raise(EVENT_OBJECT_ENTERED_SPACE, environmentalObject);
            ViewEventBus.Instance?.Raise(EVENT_OBJECT_ENTERED_SPACE, environmentalObject);
            EventController.ObjectEnteredSpace.Publish(environmentalObject);
            if (environmentalObject is SYSALIN.Game.Player.LocalPlayer player)
                MessageHub.GlobalInstance.Publish<SYSALIN.Game.Player.Player>(player, SYSALIN.Game.EnvironmentalSpaceManager.ObjectWithCameraEnteredSpaceEvent);
        }

        /// <summary>
        /// Announces that the object left the ship's space, to the same listeners.
        /// </summary>
        public static void ObjectLeftSpace(IEnvironmentalObject environmentalObject)
        {
            var modelBus = UnityEngine.Object.FindObjectOfType<ModelEventBus>();
            modelBus?.OnObjectLeftSpace?.Publish(environmentalObject);
            modelBus?.Raise(EVENT_OBJECT_LEFT_SPACE, environmentalObject);
            ViewEventBus.Instance?.Raise(EVENT_OBJECT_LEFT_SPACE, environmentalObject);
            EventController.ObjectLeftSpace.Publish(environmentalObject);
            if (environmentalObject is SYSALIN.Game.Player.LocalPlayer player)
                MessageHub.GlobalInstance.Publish<SYSALIN.Game.Player.Player>(player, SYSALIN.Game.EnvironmentalSpaceManager.ObjectWithCameraLeftSpaceEvent);
        }
    }
}
