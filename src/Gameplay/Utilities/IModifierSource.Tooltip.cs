namespace Gameplay.Utilities
{
    public partial interface IModifierSource
    {
        /// <summary>
        /// How tooltips name the source: an object's name, else the source's type name.
        /// </summary>
        string GetTooltip()
        {
            return this is UnityEngine.Object unityObject && unityObject != null ? unityObject.name : GetType().Name;
        }
    }
}
