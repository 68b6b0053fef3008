/*
 * One segment of a segmented bar: a state element holding a single fill child whose width is set
 * as a percentage, and UXML can preset it through fill-value.
 */
using UnityEngine.UIElements;
using UnityEngine;

namespace UI.ObjectMarker
{
    public class Pip : StateVE, System.IDisposable
    {
        public class PipUxmlTraits : VisualElement.UxmlTraits
        {
            public UxmlFloatAttributeDescription fillValue = new() { name = "fill-value", defaultValue = 1f, };

            public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
            {
                base.Init(ve, bag, cc);

                (ve as Pip)?.SetFill(fillValue.GetValueFromBag(bag, cc));
            }
        }

        public const string SEGMENTED_BAR_PIP = "pip";

        public VisualElement fill;
        public float mltp;

        /// <summary>
        /// SetupContainers must run before fill is touched, since it creates fill. Calling it again
        /// clears all children and makes a new fill.
        /// </summary>
        public Pip() : base(null)
        {
            AddToClassList(SEGMENTED_BAR_PIP);
            SetupContainers();

            fill.style.flexGrow = 1;
        }

        public void SetupContainers()
        {
            Clear();
            AddStates();
            Add(fill = new() { name = "fill" });
        }

        /// <summary>
        /// The value is scaled to percent, so 0.35 gives 35% width; values outside 0..1 are passed
        /// on unclamped.
        /// </summary>
        public void SetFill(float normalized)
        {
            fill.style.width = new StyleLength(new Length(normalized * 100f, LengthUnit.Percent));
        }

        /// <summary>
        /// Only stores the value.
        /// </summary>
        public void Rescale(float v)
        {
            mltp = v;
        }

        public void Dispose()
        {
        }
    }
}
