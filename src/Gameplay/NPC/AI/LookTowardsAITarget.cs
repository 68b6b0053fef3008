using SYSALIN.Space;
using Photon.Pun;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    public class LookTowardsAITarget : MonoBehaviourPun, IPunObservable
    {
        public Rigidbody RigidbodyToRotate;
        public NpcAI AI;
        public OrbitObject remoteTarget;
        public void Awake()
        {
            Reset();
        }
        public void Reset()
        {
            if (transform.TryGetComponentInParent(out RigidbodyToRotate))
            {
            }
        }
        public void FixedUpdate()
        {
            if (RigidbodyToRotate)
            {
                OrbitObject currentTargetObject = null;
                // The owner reads the AI's live target, while other clients use the target
                // received over the network.
                if(AI && photonView.IsMine)
                    currentTargetObject = AI.CurrentTargetObject;
                else
                    currentTargetObject = remoteTarget;
                if (currentTargetObject != null)
                {
                    Vector3 vectorToLookAt;
                    // A moving target makes the body face along its velocity; a still target makes
                    // it face the target's position.
                    if (currentTargetObject.velocity.magnitude != 0)
                    {
                        vectorToLookAt = currentTargetObject.velocity.normalized;
                    }
                    else
                    {
                        vectorToLookAt = currentTargetObject.transform.position - transform.position;
                    }

                    // Get z and y directions
                    Vector3 lookDirection = vectorToLookAt;

                    // Get x direction
                    Vector3 eulerLook = Quaternion.LookRotation(lookDirection).eulerAngles;

                    Vector3 eulerCurrentLook = Quaternion.LookRotation(RigidbodyToRotate.transform.forward).eulerAngles;

                    // Rotation target
                    Quaternion target = Quaternion.Euler(
                        // Use the current rotation of the ship for the components of the vector
                        // we don't need to rotate
                        eulerCurrentLook.x,
                        // Since we look up and down by rotating around the x axis,
                        // rotate the transform body the same direction
                        eulerLook.y,
                        // We're working in 3 dimensions, we need our body to also rotate on the z axis (tilts sideways),
                        // so that we can brank and corner. This is a similar process as looking up/around.
                        eulerCurrentLook.z
                        );

                    // Slerping by the fixed delta time turns the body a small fraction of the way
                    // each physics step.
                    RigidbodyToRotate.MoveRotation(Quaternion.Slerp(RigidbodyToRotate.rotation, target, Time.fixedDeltaTime));

                }
            }
        }

        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            if (stream.IsWriting)
            {
                if (AI && AI.CurrentTarget != null)
                {
                    stream.SendNext(AI.CurrentTargetObject.Id);
                }
                else
                {
                    // Zero is sent when there is no target, and a received id that cannot be
                    // resolved leaves the previous remote target in place.
                    stream.SendNext(0);
                }
            }
            else
            {
                int csId = (int)stream.ReceiveNext();
                if(TargetManager.Instance.TryGetSpaceTarget(csId, out OrbitObject @object))
                {
                    remoteTarget = @object;
                }
            }
        }
    }
}
