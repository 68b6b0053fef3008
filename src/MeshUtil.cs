/*
 * Builds a Triangle array from submesh 0 of a mesh, taking each consecutive index triple as one
 * triangle's corners.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public static class MeshUtil
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Triangle[] MeshToTriangles(Mesh mesh)
    {
        var vertices = mesh.vertices;
        var indices = mesh.GetIndices(0);
        // Integer division drops leftover indices: 7 indices give 2 triangles.
        var triangleCount = indices.Length / 3;
        var triangles = new Triangle[triangleCount];

        for(var i = 0; i < triangleCount; i++)
        {
            var indexStart = i * 3;
            triangles[i] = new Triangle(
                vertices[indices[indexStart]],
                vertices[indices[indexStart + 1]],
                vertices[indices[indexStart + 2]]
            );
        }

        return triangles;
    }
}
