/*
 * Defines a visual element that carries only an integer slot index. UXML can set the index through
 * the slot-index attribute, which defaults to 0, and the element declares no allowed children.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UIElements;

namespace UI.PowerTerminal
{
    public partial class SlotVE : VisualElement
    {
        #region Classes
        #region UXML
        public class UxmlTraits : VisualElement.UxmlTraits
        {
            public UxmlIntAttributeDescription slotIndex = new UxmlIntAttributeDescription { name = "slot-index", defaultValue = 0 };

            public override IEnumerable<UxmlChildElementDescription> uxmlChildElementsDescription
            {
                get
                {
                    yield break;
                }
            }

            public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
            {
                base.Init(ve, bag, cc);

                SlotVE slotVE = (SlotVE)ve;

                // Reads slot-index after the base init, so markup without the attribute leaves the
                // slot at 0.
                slotVE.slotIndex = slotIndex.GetValueFromBag(bag, cc);
            }
        }
        #endregion
        #endregion

        public int slotIndex { get; set; }
    }
}
