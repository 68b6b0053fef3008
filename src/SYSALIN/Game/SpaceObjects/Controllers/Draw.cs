using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// Debug drawing of the controllers: the lines asked for, kept with their colour for whoever
    /// shows them.
    /// </summary>
    public static class Draw
    {
        /// <summary>
        /// A debug line.
        /// </summary>
        public struct DebugLine
        {
            public Vector3 From;
            public Vector3 To;
            public Color Color;
        }

        public const int MaxLines = 1024;

        public static readonly List<DebugLine> Lines = new List<DebugLine>();

        /// <summary>
        /// Keeps the line; the oldest goes once MaxLines are kept.
        /// </summary>
        public static void Line(Vector3 from, Vector3 to, Color color)
        {
            if (Lines.Count >= MaxLines)
            {
                Lines.RemoveAt(0);
            }
            Lines.Add(new DebugLine { From = from, To = to, Color = color });
        }
    }
}
