/*
 * Spins the direct children of this object about a world axis, easing their speed towards a target
 * chosen by the observed flag. UpdateState only sets targetSpeed. Update then moves currentSpeed
 * towards it each frame and rotates every target by currentSpeed degrees per second.
 */
using System;
using System.Collections.Generic;
using Code.Utilities.Attributes;
using UnityEngine;

namespace Gameplay.SpacePlatforms
{
    [Serializable]
    public class ChangeObservingTransformRotator : ChangeObservingObject
    {
        [SerializeField] public float onSpeed = 1;
        [SerializeField] public float offSpeed = 0;
        [SerializeField] public float unavailableSpeed = 0;
        [SerializeField] public List<Transform> targetTransforms = new List<Transform>();
        [SerializeField] public Vector3 direction = Vector3.zero;
        [SerializeField] public float speedTransitionTime = 1f;
        
        public float currentSpeed = 0;
        public float targetSpeed = 0;

        public override void Awake()
        {
            base.Awake();
            // Starting from the unavailable speed means the first target set in Start is eased
            // into rather than applied at once.
            currentSpeed = unavailableSpeed;
            InitializeTargetTransforms();
        }

        public void InitializeTargetTransforms()
        {
            // Overwrites the inspector list with the direct children.
            targetTransforms = new List<Transform>();
            for (int i = 0; i < transform.childCount; i++)
            {
                targetTransforms.Add(transform.GetChild(i));
            }
        }

        public void Update()
        {
            // Lerp closes a fraction deltaTime/speedTransitionTime of the remaining gap per frame,
            // so the approach slows as it nears the target: a 1 s transition at 60 fps closes
            // about 1.7% of the gap per frame. Lerp clamps that fraction to 1, so a transition
            // time no longer than a frame makes the speed jump straight to the target.
            currentSpeed = Mathf.Lerp(currentSpeed, targetSpeed, Time.deltaTime / speedTransitionTime);
            ApplyRotation(currentSpeed);
        }

        public override void UpdateState(bool b)
        {
            if (!isBlocked)
            {
                if (b == true)
                {
                    targetSpeed = onSpeed;
                }
                else
                {
                    targetSpeed = offSpeed;
                }
            }
            else
            {
                targetSpeed = unavailableSpeed;
            }
        }

        public void ApplyRotation(float rotationSpeed)
        {
            foreach (Transform t in targetTransforms)
            {
                RotateObject(t, rotationSpeed);
            }
        }
    
        public void RotateObject(Transform obj, float speed)
        {
            // Using Space.World to ensure consistent rotation direction
            obj.Rotate(direction, speed * Time.deltaTime, Space.World);
        }

        public override string ToString()
        {
            return $"{base.ToString()}, OnSpeed = {onSpeed}, offSpeed = {offSpeed}, unavailableSpeed = {unavailableSpeed}, speedTransitionTime. {speedTransitionTime}";
        }
    }
}
