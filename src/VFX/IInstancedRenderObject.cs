using UnityEngine;

namespace VFX {
    /// <summary>
    /// Specifies the interface for an instanced render object.
    /// </summary>
    public interface IInstancedRenderObject : System.IEquatable<IInstancedRenderObject> {
        Material GetMaterial();
        Mesh GetMesh();
        Mesh GetMeshLod1();
        Mesh GetMeshLod2();

        /// <summary>
        /// Exposes whether the transform has changed so callers can decide whether the world matrix
        /// needs recomputing.
        /// </summary>
        bool TransformChanged { get; }

        /// <summary>
        /// Gets the world matrix for this instanced render object.
        /// </summary>
        Matrix4x4 GetWorldMatrix(bool force = false);
    }
}
