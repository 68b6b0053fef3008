using UnityEngine;

namespace SYSALIN.Ship.Object
{
    /// <summary>
    /// How a carryable shows what it holds while it sits in a magazine socket: its body's fill
    /// texture and its mesh.
    /// </summary>
    public class SocketPayload : MonoBehaviour
    {
        private PayloadBody _body;
        private PayloadRenderer _renderer;

        /// <summary>
        /// The payload's body, whose texture shows how full it is.
        /// </summary>
        public PayloadBody Rigidbody => _body ??= new PayloadBody();

        /// <summary>
        /// The payload's mesh as it is drawn.
        /// </summary>
        public PayloadRenderer Renderer => _renderer ??= new PayloadRenderer(this);
    }

    /// <summary>
    /// The fill a payload's texture shows, 0 (empty) to 1 (full).
    /// </summary>
    public class PayloadBody
    {
        public float textureAmount = 1f;
    }

    /// <summary>
    /// The drawn mesh of a payload.
    /// </summary>
    public class PayloadRenderer
    {
        private readonly SocketPayload _owner;

        public PayloadRenderer(SocketPayload owner)
        {
            _owner = owner;
        }

        public PayloadMesh GetMesh => new PayloadMesh(_owner != null ? _owner.GetComponentInChildren<MeshRenderer>() : null);
    }

    /// <summary>
    /// A payload's mesh renderer.
    /// </summary>
    public class PayloadMesh
    {
        public readonly MeshRenderer meshRenderer;

        public PayloadMesh(MeshRenderer meshRenderer)
        {
            this.meshRenderer = meshRenderer;
        }
    }
}
