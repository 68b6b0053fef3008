using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// The engine's built-in primitive meshes, taken once from a primitive made for the purpose and
    /// kept.
    /// </summary>
    public static class PrimitiveHelper
    {
        private static readonly Dictionary<PrimitiveType, Mesh> meshes = new Dictionary<PrimitiveType, Mesh>();

        public static Mesh GetPrimitiveMesh(PrimitiveType type)
        {
            if (meshes.TryGetValue(type, out var mesh) && mesh != null)
            {
                return mesh;
            }

            var primitive = GameObject.CreatePrimitive(type);
            var filter = primitive.GetComponent<MeshFilter>();
            mesh = filter != null ? filter.sharedMesh : null;
            UnityEngine.Object.Destroy(primitive);
            meshes[type] = mesh;
            return mesh;
        }
    }
}
