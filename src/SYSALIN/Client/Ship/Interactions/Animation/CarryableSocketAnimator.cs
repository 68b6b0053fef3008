/*
 * Drives the socket's animators from the socket's carryable events. Each add or remove jumps every
 * animator to the "FreeSocket" state: to its start when the socket is full, or to its end when it
 * is not. Update then writes the stored normalized time into each animator's "normalizedTime"
 * float every frame. Start subscribes to the socket and OnDestroy unsubscribes, so socket must be
 * assigned before Start.
 */
using Gameplay.Carryables;
using SYSALIN.Objects;
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace SYSALIN.Client.Ship.Interactions.Animation
{
    public class CarryableSocketAnimator : MonoBehaviour
    {
        /// <summary>
        /// Hashed once in Start; Update writes the value under that hash.
        /// </summary>
        public const string NORMALIZED_TIME_ANIMATOR = "normalizedTime";

        [SerializeField] public SYSALIN.Ship.Hull.CarryablesSocket socket;
        public UnityEngine.Events.UnityEvent OnSocketClosed;
        public UnityEngine.Events.UnityEvent OnSocketOpen;
        public UnityEngine.Events.UnityEvent OnSocketOccupied;
        public UnityEngine.Events.UnityEvent OnSocketFreed;
        [SerializeField] public Animator[] animators;

        /// <summary>
        /// Set only to 0 or 1 by PlayAnimation; Update resets a value of 1 or more back to 0 while
        /// the socket state is Occupied.
        /// </summary>
        public float _currentNormalizedTime;
        public int _normalizedTimeAnimatorHash;
        public SocketState _lastState = SocketState.Free;

        public void Start()
        {
            // The hash is cached so the per-frame SetFloat calls skip a string lookup.
            _normalizedTimeAnimatorHash = Animator.StringToHash(NORMALIZED_TIME_ANIMATOR);
            socket.OnRemoveCarryable += OnCarryableRemoved;
            socket.OnAcquireCarryable += OnCarryableAcquired;
        }

        public void OnDestroy()
        {
            socket.OnRemoveCarryable -= OnCarryableRemoved;
            socket.OnAcquireCarryable -= OnCarryableAcquired;
        }

        public void OnCarryableRemoved(ICarrier arg1, CarryableObject arg2)
        {
            // Putting in the carryable that makes IsFull true gives goal 0; taking it out again
            // gives goal 1.
            float goal = socket.IsFull ? 0.0f : 1.0f;
            PlayAnimation(goal);
        }

        public void OnCarryableAcquired(ICarrier arg1, CarryableObject arg2, ICarrier arg3)
        {
            float goal = socket.IsFull ? 0.0f : 1.0f;
            PlayAnimation(goal);
        }

        public void Update()
        {
            // Past the end of the animation with the socket still full, the socket is asked to
            // release its carryable.
            if (this._currentNormalizedTime > 1.0)
            {
                if (socket.IsFull)
                {
                    socket.TryReleaseCarryable();
                }
            }

            // At or past the end while Occupied, the time snaps back to 0 so the animators show
            // the start pose.
            if (this._currentNormalizedTime >= 1.0 && socket.CurrentState == SocketState.Occupied)
            {
                this._currentNormalizedTime = 0.0f;
            }

            // All animators get the same value, so they stay in step.
            foreach (var animator in animators)
            {
                animator.SetFloat(_normalizedTimeAnimatorHash, _currentNormalizedTime);
            }
        }

        public void PlayAnimation(float goal)
        {
            this._currentNormalizedTime = goal;
            foreach (var animator in animators)
            {
                // Plays on layer 0 from the given normalized time, so every controller needs a
                // "FreeSocket" state on that layer.
                animator.Play("FreeSocket", 0, this._currentNormalizedTime);
            }
        }

        /// <summary>
        /// Scans the controller's parameters in order and compares names exactly; returns false
        /// when no name matches or the list is empty.
        /// </summary>
        public static bool HasParameter(string paramName, Animator animator)
        {
            foreach (AnimatorControllerParameter param in animator.parameters)
            {
                if (param.name == paramName)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
