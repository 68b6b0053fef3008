/*
 * Makes the device linked to a carryable's target cell follow the carrier's hands. When carrying
 * starts, it parents a target transform under the carrier's PlayerHandItems at TargetOffset; the
 * transform is created once and then reused. LateUpdate then copies that transform's position onto
 * the device each frame while both exist.
 */
using SYSALIN.Ship.Hull;
using Gameplay.Carryables;
using ResourceAssets;
using UnityEngine;

namespace SYSALIN.Ship.Object
{
    public class InteractiveCarryableBeamEffect : MonoBehaviour
    {
        public InteractiveCarryable Carryable;
        public Transform TargetTransform;
        public Vector3 TargetOffset;
        public bool _isActive;
        public Vector3 cachedModulePosition;

        public void OnEnable()
        {
            Carryable.OnCarried += StartBeingCarried;
        }

        public void OnDisable()
        {
            Carryable.OnCarried -= StartBeingCarried;
        }

        public void StopBeingCarried(ICarrier obj)
        {
            // Clearing the reference stops LateUpdate from moving the device.
            TargetTransform = null;
        }

        public void StartBeingCarried(ICarrier obj)
        {
            var hands = (obj as MonoBehaviour)?.GetComponentInChildren<PlayerHandItems>();
            // A carrier without PlayerHandItems leaves the target transform unchanged.
            if (hands != null)
            {
                if (TargetTransform == null)
                    TargetTransform = new GameObject($"beam_target {Carryable.name}").transform;

                TargetTransform.SetParent(hands.transform);
                TargetTransform.localPosition = TargetOffset;
                TargetTransform.localEulerAngles = Vector3.zero;
            }
        }

        public void LateUpdate()
        {
            if (TargetTransform && Carryable?.targetModuleCell?.LinkedDevice)
            {
                Carryable.targetModuleCell.LinkedDevice.transform.position = TargetTransform.position;
            }
        }
    }
}
