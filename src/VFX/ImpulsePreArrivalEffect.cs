/*
 * Plays a void-jump arrival distortion and particles, then removes itself and its parent object.
 * Play subscribes one handler to both the jump system's animation-complete event and route state
 * changes, starts the particles, sets the animator's IsArriving flag and starts the destruction
 * coroutine. A state change for the current route's jumper stops the effect unless that jumper is
 * a SpaceCraft in SpinDown. ForceStop stops it at once. OnDisable removes both subscriptions.
 */
using System.Collections;
using Gameplay.NPC.AI;
using Gameplay.Ship.VoidJump;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using UnityEngine;

namespace VFX
{
    public class ImpulsePreArrivalEffect : MonoBehaviour
    {
        public ImpulseJumpEffectsController controller;
        public VoidJumpSystem jumpSystem;

        [SerializeField] public ParticleSystem particles;
        [SerializeField] public Animator distortionBubble;

        public static readonly int _normalizedTimeKey = Animator.StringToHash("NormalizedTime");
        public static readonly int _arrivingKey = Animator.StringToHash("IsArriving");

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public void Awake()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public void Start()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public void Play(VoidJumpInstanceData jumpData, ImpulseJumpEffectsController controller)
        {
            // The same handler serves both events. Only the route event supplies real jump data
            // through its signature.
            jumpSystem.OnVJumpAnimComplete += OnJumperStateChanged;
            GameControl.RouteData.OnJumperStateChanged += OnJumperStateChanged;
            particles.Play();
            distortionBubble.SetBool(_arrivingKey, true);
            this.controller = controller;

            StartCoroutine(DestroyOnStop());
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public void OnDisable()
        {
            GameControl.RouteData.OnJumperStateChanged -= OnJumperStateChanged;
            jumpSystem.OnVJumpAnimComplete -= OnJumperStateChanged;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public void ForceStop()
        {
            Stop();
            Destroy(transform.parent.gameObject, 1);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public void OnJumperStateChanged(VoidJumpInstanceData jumpData)
        {
            // The guard compares the current route's jumper with this jump system's jumper, not
            // the jumper in the passed data.
            if (!Equals(GameControl.RouteData.CurrentRoute.Jumper, jumpSystem.Jumper))
            {
                return;
            }

            // The effect keeps running only while the jumper is a SpaceCraft still in SpinDown.
            // Anything else stops it, and the parent is destroyed 5 seconds later.
            if (!(jumpData.Jumper is SpaceCraft craft) || craft.Phase != NpcVoidJumpPhase.SpinDown)
            {
                Stop();
                Destroy(transform.parent.gameObject, 5);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public void Stop()
        {
            // Disabling emission stops new particles while live ones finish. This lets
            // particleCount in DestroyOnStop fall to zero.
            distortionBubble.SetBool(_arrivingKey, false);
            var emission = particles.emission;
            emission.enabled = false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public IEnumerator DestroyOnStop()
        {
            // Skips one frame before polling begins.
            yield return null;
            // Waits for the layer-0 transition to reach normalized time 1 and for all particles to
            // die out.
            yield return new WaitUntil(() => 
                distortionBubble.GetAnimatorTransitionInfo(0).normalizedTime >= 1f && 
                particles.particleCount <= 0);

            Destroy(transform.parent.gameObject);
            Destroy(this.gameObject);
        }
    }
}
