using UnityEngine;

namespace SYSALIN.Client
{
    /// <summary>
    /// Questions about an animator controller that the animators running it answer.
    /// </summary>
    public static class RuntimeAnimatorControllerExtensions
    {
        /// <summary>
        /// Whether the controller has a parameter of this name hash, as seen on any animator running it.
        /// </summary>
        public static bool HasParameter(this RuntimeAnimatorController controller, int nameHash)
        {
            if (controller == null)
            {
                return false;
            }

            foreach (var animator in UnityEngine.Object.FindObjectsOfType<Animator>(true))
            {
                if (animator.runtimeAnimatorController != controller)
                {
                    continue;
                }

                foreach (var parameter in animator.parameters)
                {
                    if (parameter.nameHash == nameHash)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
