using System;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Core
{
    /// <summary>
    /// Reaches the scene object behind an element: the GameObject or component set as its userData.
    /// </summary>
    public static class VisualElementComponentExtensions
    {
        /// <summary>
        /// The components of type T on the object held in userData; none when it holds no scene object.
        /// </summary>
        public static T[] GetComponents<T>(this VisualElement element)
        {
            switch (element?.userData)
            {
                case GameObject go:
                    return go.GetComponents<T>();
                case Component component:
                    return component.GetComponents<T>();
                default:
                    return Array.Empty<T>();
            }
        }
    }
}
