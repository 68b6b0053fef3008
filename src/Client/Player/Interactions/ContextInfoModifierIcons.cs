using UnityEngine;

namespace Client.Player.Interactions
{
    /// <summary>
    /// The icon a context modifier shows for a world object.
    /// </summary>
    public static class ContextInfoModifierIcons
    {
        /// <summary>
        /// The icon of the context info that the object's provider (on it or above it) overrides
        /// with; null when there is none.
        /// </summary>
        public static Sprite TryGetIconFromWorldObject(this ContextInfoModifier modifier, GameObject worldObject)
        {
            if (worldObject == null)
            {
                return null;
            }
            var provider = worldObject.GetComponentInParent<ContextInfoProvider>();
            var info = provider != null ? provider.overridenContextInfo : null;
            return info != null ? info.icon : null;
        }
    }
}
