using UnityEngine;

namespace SYSALIN.Ship.Hull
{
    public static class MeshUtility
    {
        /// <summary>
        /// Returns the world-space distance from a point to one triangle; triangleIndex counts
        /// triangles, so its vertex indices sit at 3*i to 3*i+2.
        /// </summary>
        public static float WorldspaceTrianglePointDistance(ReadableMesh m, int triangleIndex, Vector3 worldspacePoint, Matrix4x4 localToWorldMatrix)
        {
            // compute local barycentric coords
            var v1 = m.vertices[m.triangles[triangleIndex * 3 + 0]];
            var v2 = m.vertices[m.triangles[triangleIndex * 3 + 1]];
            var v3 = m.vertices[m.triangles[triangleIndex * 3 + 2]];

            // Works in mesh-local space and maps the closest point back to world space, so
            // non-uniform scale is measured correctly.
            var worldspacePointLocal = localToWorldMatrix.inverse.MultiplyPoint(worldspacePoint);

            var barycentric = BarycentricCoord(worldspacePointLocal, v1, v2, v3);

            // clamp them
            var clamped = new Vector3(Mathf.Clamp01(barycentric.x), Mathf.Clamp01(barycentric.y), Mathf.Clamp01(barycentric.z));

            // reapply to the same vertices
            v1 = m.vertices[m.triangles[triangleIndex * 3 + 0]];
            v2 = m.vertices[m.triangles[triangleIndex * 3 + 1]];
            v3 = m.vertices[m.triangles[triangleIndex * 3 + 2]];

            var a = v1 * clamped.x;
            var b = v2 * clamped.y;
            var c = v3 * clamped.z;

            var closestPoint = a + b + c;

            // measure distance from clamped point
            var distance = Vector3.Distance(localToWorldMatrix.MultiplyPoint(closestPoint), worldspacePoint);

            return distance;
        }

        /// <summary>
        /// Unlike the first variant, this returns a distance in mesh-local units, which differs
        /// from world distance under scale.
        /// </summary>
        public static float WorldspaceTrianglePointDistance2(ReadableMesh m, int triangleIndex, Vector3 worldspacePoint, Matrix4x4 localToWorldMatrix)
        {
            var v1 = m.vertices[m.triangles[triangleIndex * 3 + 0]];
            var v2 = m.vertices[m.triangles[triangleIndex * 3 + 1]];
            var v3 = m.vertices[m.triangles[triangleIndex * 3 + 2]];

            var worldspacePointLocal = localToWorldMatrix.inverse.MultiplyPoint(worldspacePoint);

            var distance = PointTriangleDistance2(worldspacePointLocal, v1, v2, v3);

            return distance;
        }

        /// <summary>
        /// Linear scan over all triangles with point in mesh-local space; yields index 0 for a mesh
        /// without triangles.
        /// </summary>
        public static void FindNearestTriangle(ReadableMesh m, Vector3 point, out int triangleIndex)
        {
            triangleIndex = 0;

            // Strict less-than keeps the lowest index on ties.
            var dTest = float.MaxValue;
            for (int i = 0; i < m.triangles.Length / 3; i++)
            {
                var d = PointTriangleDistance2(
                    point,
                    m.vertices[m.triangles[i * 3 + 0]],
                    m.vertices[m.triangles[i * 3 + 1]],
                    m.vertices[m.triangles[i * 3 + 2]]);

                if (d < dTest)
                {
                    dTest = d;
                    triangleIndex = i;
                }
            }
        }

        /// <summary>
        /// Clamps each barycentric weight to 0..1 without renormalizing, so outside the triangle
        /// the weights may not sum to 1 and the result only approximates the closest point.
        /// </summary>
        public static float PointTriangleDistance2(Vector3 p, Vector3 v1, Vector3 v2, Vector3 v3)
        {
            var barycentric = BarycentricCoord(p, v1, v2, v3);
            var clamped = new Vector3(Mathf.Clamp01(barycentric.x), Mathf.Clamp01(barycentric.y), Mathf.Clamp01(barycentric.z));

            var a = v1 * clamped.x;
            var b = v2 * clamped.y;
            var c = v3 * clamped.z;

            var closestPoint = a + b + c;
            var distance = (p - closestPoint).magnitude;
            return distance;
        }

        /// <summary>
        /// Normalizes all four points into the unit box before taking determinants to keep
        /// magnitudes near 1.
        /// </summary>
        public static Vector3 BarycentricCoord(Vector3 p, Vector3 a, Vector3 b, Vector3 c)
        {
            // Find the minimum x, y, and z for A, B, and C.
            var min_x = Mathf.Min(a.x, b.x, c.x);
            var min_y = Mathf.Min(a.y, b.y, c.y);
            var min_z = Mathf.Min(a.z, b.z, c.z);

            // Keep the origin off the triangle's plane so the determinant stays non-zero.
            var corner = new Vector3(min_x, min_y, min_z);
            if (Vector3.Dot(a - corner, Vector3.Cross(b - corner, c - corner)) == 0f)
            {
                var n = Vector3.Cross(b - a, c - a);
                min_x -= n.x;
                min_y -= n.y;
                min_z -= n.z;
            }

            // Move the triangle to the origin.
            a.x -= min_x;
            a.y -= min_y;
            a.z -= min_z;

            b.x -= min_x;
            b.y -= min_y;
            b.z -= min_z;

            c.x -= min_x;
            c.y -= min_y;
            c.z -= min_z;

            // Move the point by the amount the triangle was moved.
            p.x -= min_x;
            p.y -= min_y;
            p.z -= min_z;

            // Find the largest x, y, and z coordinate in the set
            // A, B, C, P
            var max_x = Mathf.Max(a.x, b.x, c.x, p.x);
            var max_y = Mathf.Max(a.y, b.y, c.y, p.y);
            var max_z = Mathf.Max(a.z, b.z, c.z, p.z);
            if (max_x == 0f) max_x = 1f;
            if (max_y == 0f) max_y = 1f;
            if (max_z == 0f) max_z = 1f;

            // Divide all x, y and z components (of A, B, C, and P) by this
            // value to limit them to the range 0.0 to 1.0
            a.x /= max_x;
            a.y /= max_y;
            a.z /= max_z;

            b.x /= max_x;
            b.y /= max_y;
            b.z /= max_z;

            c.x /= max_x;
            c.y /= max_y;
            c.z /= max_z;

            p.x /= max_x;
            p.y /= max_y;
            p.z /= max_z;

            // Find the determain of a large matrix to calculate
            // the barycentric coordinates of the triangle.
            float det_T = det(b.y, c.y, a.y, b.z, c.z, a.z, b.x, c.x, a.x);

            // Compute u
            var u = det(p.y, c.y, a.y, p.z, c.z, a.z, p.x, c.x, a.x) / det_T;

            // Compute v
            var v = det(b.y, p.y, a.y, b.z, p.z, a.z, b.x, p.x, a.x) / det_T;

            // Compute w
            var w = det(b.y, c.y, p.y, b.z, c.z, p.z, b.x, c.x, p.x) / det_T;

            return new Vector3(w, u, v);

            // 3x3 determinant, row by row
            static float det(float m11, float m12, float m13, float m21, float m22, float m23, float m31, float m32, float m33)
            {
                return m11 * m22 * m33 + m12 * m23 * m31 + m13 * m21 * m32
                     - m13 * m22 * m31 - m12 * m21 * m33 - m11 * m23 * m32;
            }
        }

        public static float MaxComponent(Vector3 a) => 
            Mathf.Max(a.x, Mathf.Max(a.y, a.z));
    }

    /// <summary>
    /// Wraps a Mesh with read-only passthroughs; each array property returns a fresh copy from
    /// Unity, so cache it before indexing in loops.
    /// </summary>
    public class ReadableMesh : System.IDisposable
    {
        public Mesh mesh;
        public bool m_isCopy;

        public const bool isReadable = true;

        public static implicit operator Mesh(ReadableMesh rm) => rm.mesh;
        public UnityEngine.Rendering.IndexFormat indexFormat => mesh.indexFormat;
        public int vertexBufferCount => mesh.vertexBufferCount;
        public int blendShapeCount => mesh.blendShapeCount;
        public Matrix4x4[] bindPoses => mesh.bindPoses;
        public int subMeshCount => mesh.subMeshCount;
        public Bounds bounds => mesh.bounds;
        public int vertexCount => mesh.vertexCount;
        public Vector3[] vertices => mesh.vertices;
        public Vector3[] normals => mesh.normals;
        public Vector4[] tangents => mesh.tangents;
        public Vector2[] uv => mesh.uv;
        public Vector2[] uv2 => mesh.uv2;
        public Vector2[] uv3 => mesh.uv3;
        public Vector2[] uv4 => mesh.uv4;
        public Vector2[] uv5 => mesh.uv5;
        public Vector2[] uv6 => mesh.uv6;
        public Vector2[] uv7 => mesh.uv7;
        public Vector2[] uv8 => mesh.uv8;
        public Color[] colors => mesh.colors;
        public Color32[] colors32 => mesh.colors32;
        public int vertexAttributeCount => mesh.vertexAttributeCount;
        public int[] triangles => mesh.triangles;
        public BoneWeight[] boneWeights => mesh.boneWeights;

        /// <summary>
        /// Destroys the mesh only when it is flagged as a copy, and clears the flag so a second
        /// Dispose does nothing.
        /// </summary>
        public void Dispose()
        {
            if (m_isCopy)
            {
                GameObject.DestroyImmediate(mesh);
                m_isCopy = false;
            }
        }
    }

    public static class SDFUtility2
    {
        public static float CalculateSDF(ReadableMesh m, Vector3 point)
        {
            return 0f;
        }
    }
}
