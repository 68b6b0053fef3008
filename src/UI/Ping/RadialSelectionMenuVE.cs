/*
 * A radial selection menu element built from UXML around a RadialContainerVE child. Setup runs on
 * attach: it installs a default item factory and binder over the list 1, 2, 3, and hooks mouse
 * movement. MouseMoved rotates this element toward the pointer once the pointer leaves the cancel
 * range, and GetSelection maps that rotation back to an entry of Source through the container's
 * angle sections. Display replaces Source and updates which option manipulators are visible.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Experimental.Rendering;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.UI;
using UnityEngine.UIElements;

namespace UI.Ping
{
    public partial class RadialSelectionMenuVE : VisualElement
    {
        public int selectedIndex = 0;

        public new class UxmlFactory : UxmlFactory<RadialSelectionMenuVE, Traits> { }

        public class Traits : UxmlTraits
        {
            /// <summary>
            /// With the default int.MaxValue the squared range is about 4.6e18, so MouseMoved never
            /// rotates the menu unless UXML sets a smaller value.
            /// </summary>
            public UxmlIntAttributeDescription cancelRange = new UxmlIntAttributeDescription { name = "cancel-range", defaultValue = int.MaxValue };

            public override IEnumerable<UxmlChildElementDescription> uxmlChildElementsDescription
            {
                get
                {
                    yield return new UxmlChildElementDescription(typeof(RadialContainerVE));
                }
            }

            public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
            {
                base.Init(ve, bag, cc);

                var item = (RadialSelectionMenuVE)ve;
                // The container is looked up during Init, so it must already be a child element in
                // the UXML.
                item.radialContainer = ve.Q<RadialContainerVE>();

                item.CancelRange = cancelRange.GetValueFromBag(bag, cc);
                item.RegisterCallback<AttachToPanelEvent>(item.Setup);
            }
        }

        public RadialContainerVE radialContainer;
        public Func<VisualElement> MakeItem;
        public Action<int, VisualElement> BindItem;
        public IList Source;
        public List<RadialOptionManipulator> manipulators = new List<RadialOptionManipulator>();
        public Action<int> ItemSelected;

        public int CancelRange { get; set; }

        public void Setup(AttachToPanelEvent evt)
        {
            MakeItem = () => new VisualElement();
            BindItem = (i, ve) => ve.Add(new Label($"{Source[i]}"));
            Source = new List<int>() { 1, 2, 3 };

            radialMenu.RegisterCallback<MouseMoveEvent>(MouseMoved);
            radialContainer.usageHints = UsageHints.GroupTransform;
        }

        public object GetSelection()
        {
            // The current rotation is passed to the container's section lookup, and the resulting
            // index is read from Source.
            var index = radialContainer.GetSelectionIndex(resolvedStyle.rotate.angle.value);
            return Source[index];
        }

        public void Spawn(IList items)
        {
            radialContainer.Clear();
            foreach (var item in items)
            {
                VisualElement element = new VisualElement();
                // Each element is bound with its item's index in Source rather than its position
                // in items; an item that is not in Source gets -1.
                BindItem.Invoke(Source.IndexOf(item), element);
                radialContainer.Add(element);
            }
        }

        public void Display(List<int> enabledOptions)
        {
            Source = enabledOptions;
            PingWheelEvent(default);
        }

        public void Hide()
        {
            radialContainer.Clear();
            style.rotate = StyleKeyword.Null;
        }

        /// <summary>
        /// Beyond CancelRange from the container centre, the menu rotates to the signed angle from
        /// up to the pointer offset; for example, a pointer 50 px to the right gives -90°. Within
        /// the length of the transform origin the rotation is cleared, and between the two it stays
        /// unchanged.
        /// </summary>
        public void MouseMoved(MouseMoveEvent evt)
        {
            Vector2 center = radialContainer.resolvedStyle.width * Vector2.one / 2;
            Vector2 maximumDistance = radialContainer.resolvedStyle.transformOrigin;
            Vector2 position = evt.localMousePosition;
            Vector2 distance = position - center;

            // If we are close to the middle, we don't want to select anything
            if (distance.sqrMagnitude > (float)CancelRange * CancelRange)
            {
                style.rotate = new Rotate(Vector2.SignedAngle(Vector2.up, distance));
            }
            else if (distance.sqrMagnitude < maximumDistance.sqrMagnitude)
            {
                style.rotate = StyleKeyword.Null;
            }

            evt.StopPropagation();
        }

        public void PingWheelEvent(InputAction.CallbackContext context)
        {
            int count = radialContainer.items.Count;
            // Wraps selectedIndex into [0, count); for example, -1 with a count of 3 becomes 2.
            // Expects a count above zero.
            selectedIndex = ((selectedIndex + count) % count + count) % count;
            style.rotate = new Rotate(0);

            // Option i is visible only when Source contains i, so Source holds option indices.
            foreach (var (option, index) in manipulators.WithIndex())
            {
                option.target.visible = Source.Contains(index);
            }
        }
    }
}
