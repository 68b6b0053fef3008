using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.ObjectMarker
{
    /// <summary>
    /// A marker on a scene object: the object's transform, whether it marks a planet, whether it
    /// is shown, and the parts that control it.
    /// </summary>
    public class ObjectMarkerVE : VisualElement
    {
        /// <summary>
        /// The transform of the marked object.
        /// </summary>
        public Transform transform;

        /// <summary>
        /// Whether the marked object is a planet.
        /// </summary>
        public bool isPlanet;

        /// <summary>
        /// Whether the marker is shown now.
        /// </summary>
        public bool currentVisibility;

        public readonly List<object> parts = new List<object>();

        public bool IsPlanet() => isPlanet;

        /// <summary>
        /// The marker's part of the type; null when it has none.
        /// </summary>
        public T Get<T>() where T : class
        {
            foreach (var part in parts)
            {
                if (part is T typed)
                {
                    return typed;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// The part of a marker that decides whether it is shown.
    /// </summary>
    public class ObjectMarkerPartVisibilityController
    {
        public bool Visibility;
    }
}
