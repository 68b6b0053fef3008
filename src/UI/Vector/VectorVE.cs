/*
 * Holds the line width and cap shared by vector-drawn elements. These are set from UXML through
 * VectorTraits, where line-width defaults to 1 and line-cap to Butt, or from the --line-width
 * custom style in OnStylesResolved, which subclasses override and chain to.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Vector
{
    public class VectorVE : StateVE
    {
        public class VectorTraits : VisualElement.UxmlTraits
        {
            public UxmlFloatAttributeDescription width = new UxmlFloatAttributeDescription { name = "line-width", defaultValue = 1f };
            public UxmlEnumAttributeDescription<LineCap> lineCap = new UxmlEnumAttributeDescription<LineCap> { name = "line-cap", defaultValue = LineCap.Butt };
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

                VectorVE vectorVE = (VectorVE)ve;

                vectorVE.LineWidth = width.GetValueFromBag(bag, cc);
                vectorVE.Cap = lineCap.GetValueFromBag(bag, cc);
            }
        }

        #region Custom Properties
        /// <summary>
        /// Once resolved, this USS value replaces any width set from UXML or code.
        /// </summary>
        public static readonly CustomStyleProperty<float> lineWidthStyle = new("--line-width");
        #endregion

        #region Properties
        public float lineWidth = 1;

        public LineCap _cap;

        public float LineWidth
        {
            get { return lineWidth; }
            set
            {
                lineWidth = value;
            }
        }

        public LineCap Cap
        {
            get { return _cap; }
            set
            {
                _cap = value;
            }
        }
        #endregion

        #region Unity Lifecycle
        public VectorVE() : base()
        {
            // Vector elements ignore pointer picking, so events reach the elements underneath.
            pickingMode = PickingMode.Ignore;
        }
        #endregion

        #region Methods
        public virtual void OnStylesResolved(CustomStyleResolvedEvent evt)
        {
            // When --line-width does not resolve, LineWidth keeps its value, so a width of 3 from
            // markup stays 3.
            if (evt.customStyle.TryGetValue(lineWidthStyle, out float width))
            {
                LineWidth = width;
            }
        }
        #endregion
    }
}
