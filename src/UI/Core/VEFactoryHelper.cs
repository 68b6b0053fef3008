/*
 * Static helpers for building UI Toolkit elements in code. One creates, names, styles and attaches
 * an element; one returns a ready-made "!" marker label with a small context card inside it; one
 * sets picking mode on a whole subtree. GetUnseenMarker is built on SetupVE.
 */
using UI.HUD;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Core
{
    public static class VEFactoryHelper
    {
        /// <summary>
        /// With a null parent the element is returned unattached, so the caller can add it later.
        /// </summary>
        public static T SetupVE<T>(VisualElement parent, string name, params string[] ussClasses) where T : VisualElement, new()
        {
            T ve = new();
            ve.name = name;

            foreach (var ussClass in ussClasses)
            {
                ve.AddToClassList(ussClass);
            }

            parent?.Add(ve);
            return ve;
        }

        public static Label GetUnseenMarker()
        {
            var label = new Label("!");

            //Marker classes
            label.AddToClassList("unseen-marker");
            label.AddToClassList("unseen-marker__background");

            //ContextInfo
            var container = SetupVE<VisualElement>(label, "ContextInfo", "unseen-marker");
            var title = SetupVE<Label>(container, "Title", "context-title", "unseen-marker");
            var body = SetupVE<Label>(container, "body", "context-desc", "unseen-marker");

            container.pickingMode = PickingMode.Ignore;
            title.pickingMode = PickingMode.Ignore;
            body.pickingMode = PickingMode.Ignore;

            title.text = "Unseen Set";
            body.text = "Newly discovered set bonus to this class.";
            return label;
        }

        /// <summary>
        /// Recurses depth-first through every child by index.
        /// </summary>
        public static void SetPickingModeRecursively(this VisualElement element, PickingMode mode)
        {
            element.pickingMode = mode;
            for (int i = 0; i < element.childCount; i++)
            {
                element[i].SetPickingModeRecursively(mode);
            }
        }
    }
}
