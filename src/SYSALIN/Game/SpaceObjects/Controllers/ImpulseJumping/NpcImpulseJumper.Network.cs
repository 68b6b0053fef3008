using Photon.Pun;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping
{
    /// <summary>
    /// The jumper as its manager files and syncs it: its space object, its root, and reading its
    /// body's state back from the stream.
    /// </summary>
    public partial class NpcImpulseJumper
    {
        public OrbitObject SpaceObject => OrbitObject;

        public Transform Root => OrbitObject != null ? OrbitObject.transform : transform;

        public Component Controller => this;

        /// <summary>
        /// Reads the position, velocity and rotation that SerializeJumper wrote, and puts the
        /// jumper's body there, moved on along its velocity for the seconds the data took to
        /// arrive (scaled by the simulation factor).
        /// </summary>
        public static void DeserializeJumper(PhotonStream stream, double offsetSeconds, float simulationFactor, NpcImpulseJumper jumper)
        {
            var position = (Vector3)stream.ReceiveNext();
            var velocity = (Vector3)stream.ReceiveNext();
            var rotation = (Quaternion)stream.ReceiveNext();

            if (jumper == null)
                return;
            var body = jumper.Rigidbody;
            if (body == null)
                return;

            body.position = position + velocity * (float)offsetSeconds * simulationFactor;
            body.velocity = velocity;
            body.rotation = rotation;
        }
    }
}
