/*
 * Moves an NPC spacecraft straight along its own forward axis at a speed drawn once in Start from
 * the minimum and maximum range. With randomRotation set, Start nudges the position by a small
 * random offset, and every physics step adds yaw and a small upward drift scaled by a rotation
 * speed drawn the same way.
 */
using ExitGames.Client.Photon;
using Opsive.UltimateCharacterController.AddOns.Multiplayer.PhotonPun;
using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    public class ConstantForwardSpaceCraftController : NpcController<Space.SpaceCraft>
    {
        public float _speed;
        [SerializeField]
        public float minSpeed;
        [SerializeField]
        public float maxSpeed;
        [SerializeField]
        public bool randomRotation;
        [SerializeField]
        public float minRotationSpeed;
        [SerializeField]
        public float maxRotationSpeed;
        public Vector3 randomTargetVector;

        public float _rotationSpeed;
        public Vector3 _rotationVector;
        /// <summary>
        /// Virtual, so a subclass can point the motion along an axis other than forward.
        /// </summary>
        public virtual Vector3 Direction
        {
            get => Root.forward;
            set
            {
                Root.forward = value;
            }
        }

        public override void Start()
        {
            if (randomRotation)
            {
                float randomPitch = Random.Range(-2f, 2f);
                float randomYaw = Random.Range(-2f, 2f);
                float randomRoll = Random.Range(-1f, 1f);

                // The pitch, yaw and roll values are added to position, moving the craft by up to
                // 2, 2 and 1 units on each axis.
                Root.position += new Vector3(randomPitch, randomYaw, randomRoll);
            }

            _speed = Random.Range(minSpeed, maxSpeed);
            _rotationSpeed = Random.Range(minRotationSpeed, maxRotationSpeed);

            randomTargetVector = Random.insideUnitSphere * 100;
        }

        public void FixedUpdate()
        {
            // Heading is read before any rotation, so this step moves along the orientation from
            // the step before.
            var direction = Direction;

            if (randomRotation)
            {
                float pitch = 0;
                float yaw = 1 * _rotationSpeed;
                float roll = 0;

                // Yaw grows by the rotation speed squared each step; for example, a speed of 2
                // adds 4 degrees per step.
                Root.eulerAngles += new Vector3(pitch, yaw, roll) * 1 * _rotationSpeed;

                Root.position += new Vector3(pitch, yaw, roll) * Time.fixedDeltaTime * _rotationSpeed * 0.1f;

                Debug.DrawLine(Root.position, Root.position + new Vector3(pitch, yaw, roll), Color.blue);
            }

            // With speed 10 and a 0.02 fixed step the craft moves 0.02 units per step.
            Root.position += direction * Time.fixedDeltaTime * _speed * 0.1f;
            Debug.DrawLine(Root.position, Root.position + direction, Color.yellow);
        }
    }
}
