/*
 * A UXML element that holds left, top and ratio values and recomputes its layout through Update
 * whenever its geometry changes. The traits copy the attributes onto the element and hook Attached
 * to the attach event. Attached sets the width target and subscribes to geometry changes. All
 * three values are read and written through GetStateOrValue and SetStateOrValue, and Left and Top
 * are passed through Positive with the resolved width or height.
 */
using System.Collections.Generic;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Core
{
    public partial class ScaleToFitPositionerVE : VisualElement
    {
        public float leftValue;
        public float topValue;
        public float ratioValue;

        public float Left {
            get => GetStateOrValue(() => leftValue).Positive(resolvedStyle.width);
            set => SetStateOrValue(ref leftValue, value);
        }

        public float Top {
            get => GetStateOrValue(() => topValue).Positive(resolvedStyle.height);
            set => SetStateOrValue(ref topValue, value);
        }

        public float Ratio {
            get => GetStateOrValue(() => ratioValue);
            set => SetStateOrValue(ref ratioValue, value);
        }

        public void Attached(AttachToPanelEvent evt)
        {
            style.width.Target(1);
            // Updates follow every layout pass once the element is attached.
            RegisterCallback<GeometryChangedEvent>(OnGeometryChanged);
        }

        public void OnGeometryChanged(GeometryChangedEvent evt)
        {
            Update();
        }

        public new class ScaleTraits : VisualElement.UxmlTraits
        {
            public UxmlFloatAttributeDescription left = new UxmlFloatAttributeDescription { name = "left" };
            public UxmlFloatAttributeDescription top = new UxmlFloatAttributeDescription { name = "top" };
            public UxmlFloatAttributeDescription ratio = new UxmlFloatAttributeDescription { name = "ratio", defaultValue = 1.0f };
            /// <summary>
            /// Yielding nothing declares that this element takes no UXML children.
            /// </summary>
            public override IEnumerable<UxmlChildElementDescription> uxmlChildElementsDescription {
                get {
                    yield break;
                }
            }

            public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
            {
                base.Init(ve, bag, cc);
                if (ve is ScaleToFitPositionerVE stfpve)
                {
                    float l = 0f;
                    // Each value is assigned only when its attribute is present in the UXML.
                    if (left.TryGetValueFromBag(bag, cc, ref l))
                        stfpve.Left = l;

                    float r = 0f;
                    if (ratio.TryGetValueFromBag(bag, cc, ref r))
                        stfpve.Ratio = r;

                    float t = 0f;
                    if (top.TryGetValueFromBag(bag, cc, ref t))
                        stfpve.Top = t;

                    // Only elements built from UXML get Attached registered; an element built in
                    // code must register it itself.
                    stfpve.RegisterCallback<AttachToPanelEvent>(stfpve.Attached);
                }
            }
        }


    }
}
