using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    public abstract partial class AbstractScenarioClassifierAction
    {
        /// <summary>
        /// Whether an object the action needs is there (engine objects: not destroyed); logs a
        /// warning naming the action when it is not.
        /// </summary>
        public bool IsSceneObjectValid(object sceneObject)
        {
            bool valid = sceneObject is UnityEngine.Object engineObject ? engineObject != null : sceneObject != null;
            if (!valid)
            {
                Debug.LogWarning($"{GetType().Name} ({classifierId}): a scene object it needs is missing.");
            }
            return valid;
        }
    }
}
