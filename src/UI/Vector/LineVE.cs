/*
 * Draws a straight or dashed line, with an optional arrowhead, between two local points in the
 * element's own content. Init ties the line to an origin element and a target element. Their
 * geometry changes call Target, which flips this element vertically when the origin sits lower
 * than the target, and then ask the parent to repaint. USS custom properties set the dash gap,
 * dash length and arrowhead shape, and the line stays hidden after styles resolve until a repaint
 * finds both endpoints set.
 */
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Vector
{
    public class LineVE : VectorVE
    {
        #region Custom Properties
        /// <summary>
        /// Read in OnStylesResolved; a nonzero dotted gap switches drawing to dashes.
        /// </summary>
        public static readonly CustomStyleProperty<float> DottedGap = new("--dotted-gap");
        public static readonly CustomStyleProperty<float> DottedElement = new("--dotted-element");
        public static readonly CustomStyleProperty<float> ArrowHeadAngle = new("--arrow-angles");
        public static readonly CustomStyleProperty<float> ArrowHeadLength = new("--arrow-length");
        #endregion

        #region Properties
        /// <summary>
        /// These are the endpoints in the element's local space, and they are drawn as given.
        /// </summary>
        public Vector2 from = Vector2.zero;

        public Vector2 to = Vector2.one;

        public VisualElement origin;

        public VisualElement target;

        public float gapLength = 0;

        public float dottedElementLength = 0;

        public float arrowHeadAngle = 90;

        public float arrowHeadLength = 10;

        public bool drawArrowHead;

        /// <summary>
        /// Set only when --dotted-gap resolves, which is the only case where style resolution
        /// triggers a repaint.
        /// </summary>
        public bool _getCustomStyle;
        #endregion

        #region Unity Lifecycle
        public LineVE() : base()
        {
            // Absolute position lets the line overlay its parent's layout, and ignored picking
            // lets clicks pass through to what lies beneath.
            pickingMode = PickingMode.Ignore;
            style.position = Position.Absolute;
            generateVisualContent += GenerateVisualContent;

            RegisterCallback<AttachToPanelEvent>(OnAttachedToPanel);
        }

        public LineVE(VisualElement fromVE, VisualElement toVE) : this()
        {
            Init(fromVE, toVE);
        }

        public LineVE(VisualElement fromVE, VisualElement toVE, float lineWidth = 1, float gapLength = 0, float dottedElementLength = 0): this(fromVE, toVE)
        {
            // The width, gap and dash length given here are written straight to the fields after
            // Init has run.
            this.lineWidth = lineWidth;
            this.gapLength = gapLength;
            this.dottedElementLength = dottedElementLength;
        }
        #endregion

        #region Methods
        public override void OnStylesResolved(CustomStyleResolvedEvent evt)
        {
            base.OnStylesResolved(evt);

            // The line stays hidden until GenerateVisualContent finds both endpoints.
            visible = false;

            if (customStyle.TryGetValue(DottedGap, out float dottedGap))
            {
                gapLength = dottedGap;
                _getCustomStyle = true;
            }

            if (customStyle.TryGetValue(DottedElement, out float dottedElement))
            {
                dottedElementLength = dottedElement;
            }

            if (customStyle.TryGetValue(ArrowHeadAngle, out float hAngle))
            {
                arrowHeadAngle = hAngle;
            }

            if (customStyle.TryGetValue(ArrowHeadLength, out float hLength))
            {
                arrowHeadLength = hLength;
            }


            if (_getCustomStyle)
                MarkDirtyRepaint();
        }

        public void Init(VisualElement fromVE, VisualElement toVE)
        {
            origin = fromVE;
            target = toVE;

            // Both elements must be non-null, and their geometry changes re-run Target and repaint
            // the parent.
            origin.RegisterCallback<GeometryChangedEvent>(OnGeometryChanged);
            target.RegisterCallback<GeometryChangedEvent>(OnGeometryChanged);
        }

        public void GenerateVisualContent(MeshGenerationContext context)
        {
            var painter = context.painter2D;

            painter.strokeColor = Color.white;

            painter.lineWidth = LineWidth;
            painter.lineCap = Cap;

            if (!(target == null || origin == null))
            {
                visible = true;
                // A zero gap draws one stroke, and any other gap draws dashes.
                if (gapLength == 0)
                {
                    DrawStraight(context);
                }
                else
                {
                    DrawDotted(context);
                }
            }
            else
            {
                visible = false;
            }
        }

        public void DrawStraight(MeshGenerationContext context)
        {
            var painter = context.painter2D;

            painter.BeginPath();
            painter.MoveTo(from);
            painter.LineTo(to);
            painter.ClosePath();

            painter.Stroke();

            if (drawArrowHead)
                DrawArrowHead(context);
        }

        public void DrawDotted(MeshGenerationContext context)
        {
            var painter = context.painter2D;

            painter.MoveTo(from);

            float h = Vector2.Distance(to, from);

            float width = LineWidth;

            // The dash count and dash spacing both use gapLength. With distance 100, width 2 and
            // gap 8, i runs from 0 to 10.
            float elementalSize = width + gapLength;

            Vector2 direction = (to - from).normalized;

            // A fractional count works here: the loop runs while i is at most the count, and Min
            // cuts the last dash off at the line's end.
            float segmentCount = h / elementalSize;

            painter.BeginPath();
            for (int i = 0; i <= segmentCount; i++)
            {
                // Dashes are laid along the line from `from` toward `to`. With width 2 and gap 3,
                // dash i covers 5i to 5i+2 along it.
                painter.MoveTo(from + direction * (i * width + i * gapLength));
                painter.LineTo(from + direction * Mathf.Min(i * width + i * gapLength + width, h));
            }
            painter.ClosePath();
            painter.Stroke();

            if (drawArrowHead)
                DrawArrowHead(context);
        }

        public void DrawArrowHead(MeshGenerationContext context)
        {
            var painter = context.painter2D;

            // Both barbs start from a vector that points from to back toward from, scaled to
            // arrowHeadLength, so a length of 10 gives barbs 10 units long.
            Vector2 back = (from - to).normalized;
            Vector2 arrowHead1 = back * arrowHeadLength;
            Vector2 arrowHead2 = back * arrowHeadLength;

            Debug.Log($"Arrow:{arrowHeadAngle}");

            // The two barbs are rotated by plus and minus half the angle, so 90 gives barbs at
            // ±45°. They point from `to` back toward `from`.
            arrowHead1 = Quaternion.Euler(0, 0, arrowHeadAngle / 2) * arrowHead1;
            arrowHead2 = Quaternion.Euler(0, 0, -arrowHeadAngle / 2) * arrowHead2;


            painter.BeginPath();
            painter.MoveTo(to);
            painter.LineTo(to + arrowHead1);

            painter.MoveTo(to);
            painter.LineTo(to + arrowHead2);

            painter.ClosePath();
            painter.Stroke();
        }
        #endregion


        #region Callbacks
        public void OnAttachedToPanel(AttachToPanelEvent evt)
        {
            // The parent repaints on attach, and Target then sets the initial flip.
            parent.MarkDirtyRepaint();

            Target();
        }

        public void OnGeometryChanged(GeometryChangedEvent evt)
        {
            Target();

            parent.MarkDirtyRepaint();
        }

        public void Target()
        {
            if (origin == null || target == null)
                return;

            // Compares world-space y, which grows downward, so a greater originPos means the
            // origin is lower on screen.
            float originPos = origin.worldTransform.GetPosition().y;
            float targetPos = target.worldTransform.GetPosition().y;

            if (originPos > targetPos)
            {
                var changeQuaternion = new Quaternion();
                // Euler (0, 180, 180) keeps x and negates y and z, which mirrors the line
                // vertically within the element.
                changeQuaternion.eulerAngles = new Vector3(0, 180, 180);
                transform.rotation = changeQuaternion;
                MarkDirtyRepaint();
                return;
            }

            transform.rotation = Quaternion.identity;

            MarkDirtyRepaint();
        }

        /// <summary>
        /// Needs Init to have run, because it unregisters from origin and target.
        /// </summary>
        public void Dispose()
        {
            origin.UnregisterCallback<GeometryChangedEvent>(OnGeometryChanged);
            target.UnregisterCallback<GeometryChangedEvent>(OnGeometryChanged);
        }
        #endregion
    }
}
