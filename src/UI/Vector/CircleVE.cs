/*
 * Draws an arc, circle or filled shape into a VectorImage with a Painter2D, then paints that image
 * as the element's content. Angle, start, gap and fill come from UXML through CircleTraits or from
 * the setters, and each setter clears _vectorImageGenerated and requests a repaint. On repaint,
 * GenerateVisualContent rebuilds the image from the resolved size, Draw lays out the main arc and
 * an optional gap arc, and the mesh context draws the stored image at the element's origin. Line
 * width and cap come from VectorVE.
 */
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Vector
{
    public partial class CircleVE : VectorVE
    {
        public class CircleTraits : VectorTraits
        {
            public UxmlFloatAttributeDescription startAngle = new UxmlFloatAttributeDescription { name = "start-angle", defaultValue = 0f };
            /// <summary>
            /// A default of 360 draws a full circle.
            /// </summary>
            public UxmlFloatAttributeDescription angle = new UxmlFloatAttributeDescription { name = "angle", defaultValue = 360f };
            public UxmlFloatAttributeDescription gapAngle = new UxmlFloatAttributeDescription { name = "gap-angle", defaultValue = 0f };
            public UxmlFloatAttributeDescription gapArcAngle = new UxmlFloatAttributeDescription { name = "gap-arc-angle", defaultValue = 0f };
            public UxmlBoolAttributeDescription fill = new UxmlBoolAttributeDescription { name = "fill", defaultValue = false };
            public UxmlBoolAttributeDescription saveToBackground = new UxmlBoolAttributeDescription { name = "save-to-background", defaultValue = false };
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
                var circleVE = (CircleVE)ve;
                circleVE.StartAngle = startAngle.GetValueFromBag(bag, cc);
                circleVE.Angle = angle.GetValueFromBag(bag, cc);
                circleVE.GapAngle = gapAngle.GetValueFromBag(bag, cc);
                circleVE.GapArcAngle = gapArcAngle.GetValueFromBag(bag, cc);
                circleVE.Fill = fill.GetValueFromBag(bag, cc);
                circleVE.SaveToBackground = saveToBackground.GetValueFromBag(bag, cc);

                circleVE.RegisterCallback<AttachToPanelEvent>(circleVE.Setup);
            }
        }

        public VectorImage _vectorImage;

        /// <summary>
        /// Holds the sweep angle and receives OnAngleSet as its callback; the constructor starts it
        /// at 360.
        /// </summary>
        public EventVariable<float> _angle;

        public float _startAngle;

        public float _gapAngle;

        public float _gapArcAngle;

        /// <summary>
        /// Starts at -1 so that the first angle reported to OnAngleSet does not trigger a repaint.
        /// </summary>
        public float _lastAngle = -1f;

        /// <summary>
        /// Cache flag that is true once the image is built for the current settings; every geometry
        /// setter clears it.
        /// </summary>
        public bool _vectorImageGenerated;

        public float Angle
        {
            get { return _angle.Value; }
            set
            {
                _angle.SetValue(value);
                _vectorImageGenerated = false;
                MarkDirtyRepaint();
            }
        }

        public float GapAngle
        {
            get
            {
                return _gapAngle;
            }
            set
            {
                _gapAngle = value;
                _vectorImageGenerated = false;

                MarkDirtyRepaint();
            }
        }

        public float GapArcAngle
        {
            get { return _gapArcAngle; }
            set
            {
                _gapArcAngle = value;
                _vectorImageGenerated = false;

                MarkDirtyRepaint();
            }
        }

        public float StartAngle
        {
            get { return _startAngle; }
            set
            {
                _startAngle = value;
                _vectorImageGenerated = false;

                MarkDirtyRepaint();
            }
        }

        private bool _fill;

        public bool Fill
        {
            get { return _fill; }
            set
            {
                _fill = value;
                _vectorImageGenerated = false;
                MarkDirtyRepaint();
            }
        }

        public bool SaveToBackground { get; set; }

        public CircleVE()
        {
            _angle = new EventVariable<float>(360f, OnAngleSet);
            // Hooks the mesh callback so that each repaint builds the image or reuses it.
            generateVisualContent = GenerateVisualContent;

            RegisterCallback<AttachToPanelEvent>(Setup);
        }

        public void Setup(AttachToPanelEvent evt)
        {
        }

        public void OnAngleSet(float newAngle)
        {
            // A repaint happens only once a positive angle has been stored: the first call with
            // 360 just records it, and the next call repaints.
            if (_lastAngle > 0)
                MarkDirtyRepaint();

            _lastAngle = newAngle;
        }

        public void GenerateVisualContent()
        {
            // In play mode the image is built once and reused until angle, gap or fill change.
            // In the editor it is rebuilt on every repaint.
            if (_vectorImageGenerated && Application.isPlaying)
                return;

            _vectorImageGenerated = true;

            // Destroys the previous image before a new one is created.
            if (_vectorImage != null)
            {
                Debug.Log("destroying prev");
                UnityEngine.Object.DestroyImmediate(_vectorImage);
            }

            _vectorImage = ScriptableObject.CreateInstance<VectorImage>();
            _vectorImage.name = "vector image data";

            float width = resolvedStyle.width;
            float height = resolvedStyle.height;

            // With no layout size yet, the flag is reset so that a later repaint tries again, and
            // the new image is left empty.
            if (width <= 0 || height <= 0)
            {
                _vectorImageGenerated = false;
                return;
            }

            // A standalone painter records into the image instead of drawing straight into the
            // mesh.
            Painter2D painter2D = new Painter2D();
            painter2D.lineWidth = LineWidth;

            Debug.Log($"LINE WIDTH:{LineWidth}\n " +
                      $"LINE CAP:{Cap}\n");

            Draw(painter2D);

            painter2D.SaveToVectorImage(_vectorImage);

            Debug.Log("Regenerate");
        }

        public void GenerateVisualContent(MeshGenerationContext context)
        {
            GenerateVisualContent();
            Debug.Log("GENERATING");


            // Draws the stored image at the element's top-left corner with no rotation and unit
            // scale.
            context.DrawVectorImage(_vectorImage, Vector2.zero, 0f, Vector2.one);
        }

        public void Draw(Painter2D painter)
        {
            painter.lineCap = Cap;
            painter.lineWidth = LineWidth;
            // The center sits in the middle of the resolved width and height.
            Vector2 center = new Vector2(resolvedStyle.width / 2,
                resolvedStyle.height / 2);

            // Radius follows the element's size so the stroke fits inside it.
            float radius = Mathf.Min(resolvedStyle.width, resolvedStyle.height) / 2 - LineWidth / 2;

            // The clamp keeps the start between 0 and 360, and the -90 moves 0 to the top of the
            // circle, because y grows downward in UI coordinates.
            float startAngle = Mathf.Clamp(StartAngle, 0, 360) - 90;
            // A negative angle sweeps the other way, and 0 makes the stop equal the start, which
            // skips the main arc.
            float arcAngle = Mathf.Clamp(Angle, -360, 360);
            // Start 300 and angle 360 give 210 + 360 = 570, so the arc is drawn in full.
            float stopAngle = startAngle + arcAngle;
            float gapAngle = Mathf.Clamp(GapAngle, 0, 360);
            float gapArcAngle = Mathf.Clamp(GapArcAngle, 0, 360);

            //Displays the arc or circle
            if (startAngle != stopAngle)
            {
                painter.BeginPath();
                painter.Arc(center, radius, startAngle, stopAngle);
                if (Fill)
                {
                    Debug.Log("DRAWING FILL");
                    painter.Fill(FillRule.EvenOdd);
                }
                else
                {
                    Debug.Log("DRAWING STROKE");
                    painter.Stroke();
                }
                painter.ClosePath();
            }

            //Displays the gap.
            if (gapAngle != 0 || gapArcAngle != 0)
            {
                painter.BeginPath();
                // The gap arc ends gapArcAngle before the stop angle and runs gapAngle long: stop
                // 270, gap 20 and gap arc 5 fill from 265 to 285.
                painter.Arc(center, radius, stopAngle - gapArcAngle,
                    stopAngle + gapAngle - gapArcAngle);
                painter.Fill(FillRule.EvenOdd);
                painter.ClosePath();
            }

            if (SaveToBackground){
                Debug.Log("Saving the vector to background");
                
                // Passes a fixed size of 100 by 100.
                SaveVectorToBackground(painter, 100, 100);

                Debug.Log("Saved the vector to background");
            }
        }

        public void SaveVectorToBackground(Painter2D painter, float width, float height){
            // Replaces _vectorImage with a fresh image, so the final save in GenerateVisualContent
            // writes into this new one.
            _vectorImage = ScriptableObject.CreateInstance<VectorImage>();
            _vectorImage.name = "vector image data";
            
            painter.SaveToVectorImage(_vectorImage);

            Resources.Load<VectorImage>("Vectors/test");            
        }
    }
}
