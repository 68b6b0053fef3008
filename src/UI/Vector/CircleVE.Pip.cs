using UnityEngine;

namespace UI.Vector
{
    /// <summary>
    /// The circle as the arc of a gauge pip: where the line sits off the ring and its axis, how
    /// far the arc is pushed out, and the colours of its line and fill.
    /// </summary>
    public partial class CircleVE
    {
        public float _lineOffset;
        public float _axisOffset;
        public float _arcOffset;
        public Color _lineColor = Color.white;
        public Color _fillColor = Color.white;

        public float LineOffset
        {
            get => _lineOffset;
            set
            {
                _lineOffset = value;
                MarkDirtyRepaint();
            }
        }

        public float AxisOffset
        {
            get => _axisOffset;
            set
            {
                _axisOffset = value;
                MarkDirtyRepaint();
            }
        }

        public float ArcOffset
        {
            get => _arcOffset;
            set
            {
                _arcOffset = value;
                MarkDirtyRepaint();
            }
        }

        public Color LineColor
        {
            get => _lineColor;
            set
            {
                _lineColor = value;
                MarkDirtyRepaint();
            }
        }

        public Color FillColor
        {
            get => _fillColor;
            set
            {
                _fillColor = value;
                MarkDirtyRepaint();
            }
        }
    }
}
