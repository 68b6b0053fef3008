/*
 * A UI Toolkit health bar built from two children, a fill and an outline, that shows health by
 * scaling the fill horizontally. When UXML creates it, Traits.Init builds the children and applies
 * the health-fill attribute, which defaults to 1. After that, code updates the bar through either
 * SetHealth overload.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UIElements;
using UnityEngine;
namespace SYSALIN.Client.UI.Terminals
{
    public class HealthBarElement : VisualElement
    {
        public VisualElement barFill;
        public VisualElement barOutline;
        public float _normalizedHealth;

        public new class Traits : VisualElement.UxmlTraits
        {
            public readonly UxmlFloatAttributeDescription _healthFillTrait = new()
            {
                name = "health-fill",
                defaultValue = 1,
            };
            
            /// <summary>
            /// Yielding nothing declares that this element takes no UXML children.
            /// </summary>
            public override IEnumerable<UxmlChildElementDescription> uxmlChildElementsDescription
            {
                get
                {
                    yield break;
                }
            }

            public override void Init(VisualElement element, IUxmlAttributes bag, CreationContext cc)
            {
                base.Init(element, bag, cc);
                if (element is not HealthBarElement healthBarElement) return;

                healthBarElement.barFill = new VisualElement()
                {
                    name = "fill"
                };
                
                healthBarElement.barOutline = new VisualElement()
                {
                    name = "outline"
                };

                healthBarElement.Add(healthBarElement.barFill);
                // The outline is added after the fill, so it draws on top of it.
                healthBarElement.Add(healthBarElement.barOutline);
                
                healthBarElement.SetHealth(_healthFillTrait.GetValueFromBag(bag, cc));
            }
        }

        public void Setup(AttachToPanelEvent ev)
        {
            return;
        }

        public void SetHealth(float current, float max)
        {
            // For example, 30 of 120 gives 0.25. A max of 0 gives infinity, or NaN when current is
            // also 0.
            SetHealth(current / max);
        }

        public void SetHealth(float normalized)
        {
            _normalizedHealth = normalized;
            // There is no clamping. barFill exists only after Traits.Init, so calling this on an
            // element built in code without it throws.
            barFill.style.scale = new Scale(new Vector2(_normalizedHealth, 1));
        }
    }
}
