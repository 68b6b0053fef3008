/*
 * Syncs a moving platform over Photon: the master client writes pose and velocities on each
 * serialize call, and other clients read them in the same order to set the platform's correction
 * target, correction time and velocity.
 */
using Photon.Pun;
using UnityEngine;

namespace Gameplay.SpacePlatforms {
    [RequireComponent(typeof(MovingSpacePlatform))]
    [RequireComponent(typeof(PhotonView))]
    public class MovingSpacePlatformPun : MonoBehaviour, IPunObservable {
        public MovingSpacePlatform Platform;
        public bool firstRead = false;

        public void Awake() {
            if (Platform == null)
                Platform = GetComponent<MovingSpacePlatform>();
            // Assigns the PhotonView a newly allocated view id on every Awake.
            var stream = PhotonNetwork.AllocateViewID(true);
            IngameDebugConsole.DebugLogConsole.Log("Allocated view id: " + stream.ToString(), true);
            GetComponent<PhotonView>().ViewID = stream;
        }

        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {
            if (PhotonNetwork.IsMasterClient) {
                // Order and types must match the reads below: position, rotation, velocity,
                // rotation delta as Euler angles, angular velocity.
                stream.SendNext(transform.position);
                stream.SendNext(transform.rotation);
                stream.SendNext(Platform.Velocity);
                stream.SendNext(Platform.RotationDelta.eulerAngles);
                stream.SendNext(Platform.AngularVelocity);
            } else {
                var lastPosition = MultiSceneManager.Virtual_PingWrapper((Vector3)stream.ReceiveNext(), Platform.syncedRigidBody.position, Platform.Velocity * Time.fixedDeltaTime);
                var lastRotation = MultiSceneManager.Virtual_PingWrapper((Quaternion)stream.ReceiveNext(), Platform.syncedRigidBody.rotation, Platform.AngularVelocity * Time.fixedDeltaTime);
                var lastVelo = (Vector3)stream.ReceiveNext();
                var lastRotDelta = Quaternion.Euler((Vector3)stream.ReceiveNext());
                var lastAngVelo = (Vector3)stream.ReceiveNext();

                Platform.CorrectedPosition = lastPosition;
                Platform.CorrectedRot = lastRotation;
                var distance = Vector3.Distance(Platform.CorrectedPosition, Platform.transform.position);
                // Example: 2 units from the target at speed 4 gives 0.5; a zero received velocity
                // makes it infinite, or NaN when the distance is also zero.
                Platform.CorrectionTime = distance / lastVelo.magnitude;
                // SetVelocity marks the values so the next FixedUpdate uses them instead of the
                // body's; rotationDelta is overwritten again in that FixedUpdate.
                Platform.SetVelocity(lastVelo, lastAngVelo);
                Platform.rotationDelta = lastRotDelta;
            }
        }
    }
}
