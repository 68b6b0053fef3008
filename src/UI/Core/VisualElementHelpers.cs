using System;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Core
{
    /// <summary>
    /// Small helpers on UI Toolkit elements: callbacks, delayed actions, child creation, the scene
    /// object behind a panel and the localization and key hint markers.
    /// </summary>
    public static class VisualElementHelpers
    {
        public const string KEY_HINT_ICON_NAME = "key-hint-icon";
        public const string KEY_HINT_ICON_ACTIVE_CLASS = "key-hint-icon--active";
        public const string KEY_HINT_ICON_TYPE_PREFIX = "key-hint-icon--";

        /// <summary>
        /// Registers the callback on the element; the caller keeps the delegate to unregister it.
        /// </summary>
        public static EventCallback<TEventType> MyRegisterCallback<TEventType>(this VisualElement element, EventCallback<TEventType> callback)
            where TEventType : EventBase<TEventType>, new()
        {
            element.RegisterCallback(callback);
            return callback;
        }

        /// <summary>
        /// Runs the action on the element after delayBy seconds, through the element's scheduler.
        /// </summary>
        public static IVisualElementScheduledItem Action(this VisualElement element, Action<VisualElement> action, float delayBy = 0f)
        {
            return element.schedule.Execute(() => action(element)).StartingIn((long)(delayBy * 1000f));
        }

        public const string BLUR_TOOLTIP_CLASS = "blur-tooltip";
        public const string BLURRED_CLASS = "blurred";

        /// <summary>
        /// Shows the tooltip over the whole document with the rest blurred behind it; the tooltip
        /// replaces any blur tooltip shown before and removes the blur when it leaves the panel.
        /// </summary>
        public static void RequireElementBlurTooltip(this VisualElement root, VisualElement tooltip)
        {
            if (root == null || tooltip == null)
            {
                return;
            }

            foreach (var old in root.Query(className: BLUR_TOOLTIP_CLASS).ToList())
            {
                if (old != tooltip)
                {
                    old.RemoveFromHierarchy();
                }
            }

            tooltip.AddToClassList(BLUR_TOOLTIP_CLASS);
            root.AddToClassList(BLURRED_CLASS);
            tooltip.RegisterCallback<DetachFromPanelEvent>(_ => root.RemoveFromClassList(BLURRED_CLASS));
            root.Add(tooltip);
            tooltip.BringToFront();
        }

        /// <summary>
        /// Adds or removes the class only when its presence changes.
        /// </summary>
        public static void ToggleInClassListIfNew(this VisualElement element, string className, bool enable)
        {
            if (element.ClassListContains(className) != enable)
            {
                element.EnableInClassList(className, enable);
            }
        }

        /// <summary>
        /// Creates a child of type T carrying the USS class and adds it to the parent.
        /// The owner's style sheets are given to the child so it is styled like its owner.
        /// </summary>
        public static T CreateChildWithUSS<T>(this VisualElement parent, string ussClass, VisualElement owner)
            where T : VisualElement, new()
        {
            var child = new T();
            if (!string.IsNullOrEmpty(ussClass))
            {
                child.AddToClassList(ussClass);
            }

            if (owner != null && owner != parent)
            {
                for (int i = 0; i < owner.styleSheets.count; i++)
                {
                    child.styleSheets.Add(owner.styleSheets[i]);
                }
            }

            parent.Add(child);
            return child;
        }

        /// <summary>
        /// The component of type T on the scene object behind the element's panel: the object set as
        /// userData on the nearest element up the tree (a UIDocument root holds its UIDocument).
        /// </summary>
        public static T GetScreenUI<T>(this VisualElement element) where T : class
        {
            for (var e = element; e != null; e = e.parent)
            {
                switch (e.userData)
                {
                    case GameObject go:
                        return go.GetComponentInParent<T>();
                    case Component component:
                        return component.GetComponentInParent<T>();
                }
            }

            if (element?.panel?.visualTree is { } tree)
            {
                foreach (var child in tree.Children())
                {
                    if (child.userData is Component component && component.GetComponentInParent<T>() is { } found)
                    {
                        return found;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// True when the element's text carries a localization tag (\%keybank(...) or
        /// \%localizationbank(...)), the marker that UILocalizationProvider looks for.
        /// </summary>
        public static bool HasLocalizationTag(this VisualElement element)
        {
            string text = element switch
            {
                TextElement textElement => textElement.text,
                DropdownField dropdown => dropdown.label,
                _ => null
            };
            return !string.IsNullOrEmpty(text) && text.Contains("%");
        }

        /// <summary>
        /// Shows or hides the key hint icon of a text element; the icon is a child element made on
        /// first use.
        /// </summary>
        public static void SetIconActive(this TextElement textElement, bool active)
        {
            var icon = GetOrCreateIcon(textElement, active);
            if (icon == null)
            {
                return;
            }

            icon.style.display = active ? DisplayStyle.Flex : DisplayStyle.None;
            textElement.EnableInClassList(KEY_HINT_ICON_ACTIVE_CLASS, active);
        }

        /// <summary>
        /// Sets which key hint the icon shows ("keycode.version"), as a class on the icon element.
        /// </summary>
        public static void SetIconType(this TextElement textElement, string iconType)
        {
            var icon = GetOrCreateIcon(textElement, true);
            foreach (var className in new System.Collections.Generic.List<string>(icon.GetClasses()))
            {
                if (className.StartsWith(KEY_HINT_ICON_TYPE_PREFIX))
                {
                    icon.RemoveFromClassList(className);
                }
            }

            icon.AddToClassList(KEY_HINT_ICON_TYPE_PREFIX + iconType);
            icon.userData = iconType;
        }

        private static VisualElement GetOrCreateIcon(TextElement textElement, bool create)
        {
            var icon = textElement.Q(KEY_HINT_ICON_NAME);
            if (icon == null && create)
            {
                icon = new VisualElement { name = KEY_HINT_ICON_NAME, pickingMode = PickingMode.Ignore };
                textElement.Add(icon);
            }

            return icon;
        }
    }
}
