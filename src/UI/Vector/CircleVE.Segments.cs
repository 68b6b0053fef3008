namespace UI.Vector
{
    /// <summary>
    /// The ring as progress and markers use it: a share of the full circle, the span between two
    /// angles, and a dashed look split into segments.
    /// </summary>
    public partial class CircleVE
    {
        public int segments = 1;
        public bool dashedLine;

        /// <summary>
        /// Share of the full circle drawn, 0 to 1.
        /// </summary>
        public float Ratio
        {
            get => Angle / 360f;
            set => Angle = value * 360f;
        }

        /// <summary>
        /// Draws from start to end, going round the circle: (5, 4.7) is the whole ring but for a
        /// gap of 0.3 degrees.
        /// </summary>
        public void SetStartEnd(float start, float end)
        {
            StartAngle = start;
            Angle = ((end - start) % 360f + 360f) % 360f;
        }
    }
}
