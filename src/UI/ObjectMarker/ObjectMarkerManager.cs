using System.Collections.Generic;
using UnityEngine;

namespace UI.ObjectMarker
{
    /// <summary>
    /// The object markers of the scene, by the hash code of the marked transform, and the arc
    /// the HUD draws over the screen's centre.
    /// </summary>
    public class ObjectMarkerManager
    {
        private static ObjectMarkerManager _instance;

        public static ObjectMarkerManager Instance => _instance ??= new ObjectMarkerManager();

        /// <summary>
        /// The markers, keyed by their object's transform hash code.
        /// </summary>
        public readonly Dictionary<int, ObjectMarkerVE> _markers = new Dictionary<int, ObjectMarkerVE>();

        /// <summary>
        /// The arc drawn now; null while none is.
        /// </summary>
        public CircleArc CurrentArc { get; private set; }

        /// <summary>
        /// Draws an arc of the circle: its sweep and start in degrees, line width, colour,
        /// feather and radius (screen fractions). A new arc replaces the last.
        /// </summary>
        public void DrawCircleArc(float sweepDegrees, float startDegrees, float width, Color color, float feather, float radius)
        {
            CurrentArc = new CircleArc(sweepDegrees, startDegrees, width, color, feather, radius);
        }

        /// <summary>
        /// Stops drawing the arc.
        /// </summary>
        public void StopDraw()
        {
            CurrentArc = null;
        }

        /// <summary>
        /// One arc as DrawCircleArc was told it.
        /// </summary>
        public class CircleArc
        {
            public readonly float SweepDegrees;
            public readonly float StartDegrees;
            public readonly float Width;
            public readonly Color Color;
            public readonly float Feather;
            public readonly float Radius;

            public CircleArc(float sweepDegrees, float startDegrees, float width, Color color, float feather, float radius)
            {
                SweepDegrees = sweepDegrees;
                StartDegrees = startDegrees;
                Width = width;
                Color = color;
                Feather = feather;
                Radius = radius;
            }
        }
    }
}
