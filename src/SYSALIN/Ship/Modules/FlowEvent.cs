using System;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A game-flow event: something that happened which the scene's flow (tutorials, quests)
    /// may react to. Scene-local events stay on this client.
    /// </summary>
    public class FlowEvent
    {
        /// <summary>
        /// Raised for each event fired in the local scene.
        /// </summary>
        public static event Action<FlowEvent> SceneLocalFired;

        public static void FireSceneLocal(FlowEvent flowEvent)
        {
            if (flowEvent != null)
            {
                SceneLocalFired?.Invoke(flowEvent);
            }
        }
    }
}
