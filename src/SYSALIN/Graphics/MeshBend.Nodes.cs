using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Graphics
{
    /// <summary>
    /// The points of one bent-mesh spline, from its start to its end.
    /// </summary>
    public class MeshBendSpline
    {
        public readonly List<Vector3> Points = new List<Vector3>();

        public void AddPointToSpline(Vector3 point)
        {
            Points.Add(point);
        }

        public void AddPointToStartOfSpline(Vector3 point)
        {
            Points.Insert(0, point);
        }

        public void ClearSpline()
        {
            Points.Clear();
        }
    }

    public partial class MeshBend
    {
        private readonly List<MeshBendSpline> splines = new List<MeshBendSpline> { new MeshBendSpline() };

        /// <summary>The end points of the bent mesh: PointA first, PointB last.</summary>
        public List<Transform> Nodes => new List<Transform> { PointA, PointB };

        /// <summary>The splines the mesh is bent along (one to begin with).</summary>
        public List<MeshBendSpline> Splines => splines;
    }
}
