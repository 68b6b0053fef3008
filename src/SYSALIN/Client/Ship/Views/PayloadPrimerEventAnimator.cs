/*
 * Turns payload events into Animator triggers and a diode pulse. Start attaches one handler to
 * each of the six UnityEvents on a PayloadGameplayEffect found in a parent, and OnDestroy removes
 * the same handlers, so payloadGameplayEffect must stay assigned for the object's whole life. Each
 * handler sets one cached trigger hash. The triggered event also fires the diode, and unpriming
 * reuses the stopped trigger.
 */
using SYSALIN.Ship.Object;
using ResourceAssets;
using UnityEngine;

namespace SYSALIN.Client.Ship.Views
{
    public class PayloadPrimerEventAnimator : MonoBehaviour
    {
        [SerializeField] public PayloadGameplayEffect payloadGameplayEffect;
        [SerializeField] public Animator animator;
        [SerializeField] public Diode diodeController;

        /// <summary>
        /// The parameter names are hashed once so SetTrigger can take ints; each name must match a
        /// trigger parameter in the Animator controller.
        /// </summary>
        public static readonly int Started = Animator.StringToHash("primingStarted");
        public static readonly int Stopped = Animator.StringToHash("primingStopped");
        public static readonly int Completed = Animator.StringToHash("primingCompleted");
        public static readonly int Launched = Animator.StringToHash("launched");
        public static readonly int Triggered = Animator.StringToHash("triggered");

        public void Reset()
        {
            // The editor Reset fills the references from the hierarchy: the effect from a parent,
            // the animator from this object and the diode from a child.
            payloadGameplayEffect = GetComponentInParent<PayloadGameplayEffect>();
            animator = GetComponent<Animator>();
            diodeController = GetComponentInChildren<Diode>();
        }

        public void Start()
        {
            payloadGameplayEffect.OnPrimingStarted.AddListener(PlayPrimingStartedAnimation);
            payloadGameplayEffect.OnPrimingCompleted.AddListener(PlayPrimingCompletedAnimation);
            payloadGameplayEffect.OnPrimingStopped.AddListener(PlayPrimingStoppedAnimation);
            payloadGameplayEffect.OnLaunched.AddListener(PlayLaunchedAnimation);
            payloadGameplayEffect.OnTriggered.AddListener(PlayTriggeredAnimation);
            payloadGameplayEffect.OnUnprimed.AddListener(UnprimedAnimation);
        }

        public void OnDestroy()
        {
            payloadGameplayEffect.OnPrimingStarted.RemoveListener(PlayPrimingStartedAnimation);
            payloadGameplayEffect.OnPrimingCompleted.RemoveListener(PlayPrimingCompletedAnimation);
            payloadGameplayEffect.OnPrimingStopped.RemoveListener(PlayPrimingStoppedAnimation);
            payloadGameplayEffect.OnLaunched.RemoveListener(PlayLaunchedAnimation);
            payloadGameplayEffect.OnTriggered.RemoveListener(PlayTriggeredAnimation);
            payloadGameplayEffect.OnUnprimed.RemoveListener(UnprimedAnimation);
        }

        public void PlayTriggeredAnimation(Payload a)
        {
            // Only the triggered event lights the diode; every other handler touches the animator
            // alone.
            diodeController?.Trigger();
            animator?.SetTrigger(Triggered);
        }

        public void PlayLaunchedAnimation(Payload a)
        {
            animator?.SetTrigger(Launched);
        }

        public void PlayPrimingStoppedAnimation(Payload a)
        {
            animator?.SetTrigger(Stopped);
        }

        public void PlayPrimingCompletedAnimation(Payload a)
        {
            animator?.SetTrigger(Completed);
        }

        public void PlayPrimingStartedAnimation(Payload a)
        {
            animator?.SetTrigger(Started);
        }

        public void UnprimedAnimation(Payload a)
        {
            // Unpriming plays the same trigger as stopped priming, so the animator reacts to both
            // in the same way.
            animator?.SetTrigger(Stopped);
        }
    }
}
