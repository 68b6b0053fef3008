namespace UI.Ping
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UIElements;

    // This element displays items into a circle around its center.
    public partial class RadialContainerVE : VisualElement
    {
        /// <summary>
        /// Filled again on each attach from the direct children, so children added later are not
        /// placed until the next attach.
        /// </summary>
        public List<VisualElement> items = new List<VisualElement>();

        public float Offset { get; set; }
        public bool CounterRotateChildren { get; set; }

        // This class is instantiated by the UXML factory.
        public new class UxmlTraits : VisualElement.UxmlTraits
        {
            /// <summary>
            /// The default offset of PI/2 is a quarter turn of the starting angle.
            /// </summary>
            public UxmlFloatAttributeDescription offset = new UxmlFloatAttributeDescription { name = "offset", defaultValue = Mathf.PI / 2 };
            public UxmlBoolAttributeDescription counterRotateChildren = new UxmlBoolAttributeDescription { name = "counter-rotate-children", defaultValue = true };

            public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
            {
                base.Init(ve, bag, cc);

                var radialContainer = (RadialContainerVE)ve;
                radialContainer.Offset = offset.GetValueFromBag(bag, cc);
                radialContainer.CounterRotateChildren = counterRotateChildren.GetValueFromBag(bag, cc);

                // delay initialization until the attach event to make sure all children are resolved
                radialContainer.RegisterCallback<AttachToPanelEvent>(radialContainer.Reposition);
            }
        }

        public void Reposition(AttachToPanelEvent evt)
        {
            items.Clear();

            // Get all direct children into the list `items`
            var childrenCount = hierarchy.childCount;
            for (var i = 0; i < childrenCount; i++)
                items.Add(hierarchy[i]);

            // Half the width is used as the radius. A zero width means layout has not resolved yet, so
            // nothing is placed.
            float radius = resolvedStyle.width / 2;

            if (radius == 0)
                return;

            // Compute the angle that separates each child
            float angle = 2 * Mathf.PI / items.Count;

            // Place and rotate each child
            for (int i = 0; i < items.Count; i++)
            {
                VisualElement child = items[i];
                child.style.position = Position.Absolute;

                // Place the child at the correct location
                // Note: to place an element, modify left and top, not translate which keeps an element's original transform
                child.style.left = radius + radius * Mathf.Sin(angle * i - Offset) - child.resolvedStyle.width / 2;
                child.style.top = radius - radius * Mathf.Cos(angle * i - Offset) - child.resolvedStyle.height / 2;

                if (!CounterRotateChildren)
                    continue;

                // Rotate the child so their top always face to the center
                child.style.rotate = new StyleRotate(new Rotate((angle * i - Offset) * Mathf.Rad2Deg));
            }
        }

        public VisualElement GetByAngle(float angle)
        {
            var index = GetSelectionIndex(angle);
            return index < 0 ? null : items[index];
        }

        public int GetSelectionIndex(float angle)
        {
            if (float.IsNaN(angle))
                return -1;

            // Adding 2*PI before wrapping keeps negative angles positive before the division.
            angle = StyleSheetUtility.WrapAngle(angle + Mathf.PI * 2);

            // Compute the angle that separates each child
            float sectionSize = 2 * Mathf.PI / items.Count;
            // Adding half a section rounds to the nearest child. For example, with 4 items and
            // offset 0, an angle of 0.9 gives (0.9+0.785)/1.571 = 1.07, which is index 1. An empty
            // items list divides by zero.
            var index = Mathf.FloorToInt((angle - Offset + sectionSize / 2) / sectionSize) % items.Count;
            if (index < 0)
                index += items.Count;

            // Return the index for the angle section where the angle falls
            return index;
        }
    }
}
