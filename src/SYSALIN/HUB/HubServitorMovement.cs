/*
 * Moves a hub servitor on an endless random patrol. Start begins the first leg; each leg picks a
 * random point from Positions, turns toward it over two seconds, moves toward it by at most one
 * unit, and on completion waits moveDelay before the next leg.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace SYSALIN.HUB
{
    public class HubServitorMovement : MonoBehaviour
    {
        public List<Transform> Positions;
        public int _currentIndex;
        
        
        [SerializeField] public Ease movementEase;
        [SerializeField] public Ease rotationEase;

        [SerializeField] public float moveDelay;
        [SerializeField] public float moveSpeed;
        [SerializeField] public float rotationSpeed;
        


        public void Start()
        {
            _currentIndex = 0;
            MoveToNextPosition();
        }

        public void RotateTowardsNextPosition()
        {
            transform.DOLookAt(Positions[_currentIndex].position, 2.0f, AxisConstraint.Y);
        }

        public void MoveToNextPosition()
        {
            // The int overload excludes the upper bound, so any entry can be picked, including the
            // current one; Positions needs at least one entry.
            _currentIndex = Random.Range(0, Positions.Count);
            var targetPosition = Positions[_currentIndex].localPosition;

            var difference = targetPosition - transform.localPosition;
            // The step is capped at one unit: a target 4 units away moves 1 unit in 1/moveSpeed
            // seconds, while one 0.5 away is reached in full.
            var remappedTargetPosition = transform.localPosition + (difference.normalized * Mathf.Clamp(difference.magnitude, -1f, 1f));
            var movementDuration = (remappedTargetPosition - transform.localPosition).magnitude / moveSpeed;
            
            // Killing running tweens first stops an older move or turn from fighting the new one.
            transform.DOKill();
            RotateTowardsNextPosition();

            transform.DOLocalMove(remappedTargetPosition, movementDuration)
                .SetEase(movementEase)
                .OnComplete(() => { DOVirtual.DelayedCall(moveDelay, MoveToNextPosition);} );
            
        }
    }
}
