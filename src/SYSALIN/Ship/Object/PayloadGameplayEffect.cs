/*
 * Base for behaviours that react to a Payload on the same object. Awake subscribes the six
 * abstract handlers to the Payload's Action events and then calls OnAwake for subclass setup;
 * OnDestroy removes the same handlers. Six public UnityEvents let scene listeners such as
 * animators respond as well. They fire only when the forwarding Payload methods below are called
 * or when a subclass invokes them directly.
 */
using System;
using SYSALIN.Ship.Object;
using ResourceAssets;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

namespace SYSALIN.Ship.Object
{
    [RequireComponent(typeof(Payload))]
    public abstract class PayloadGameplayEffect : MonoBehaviour
    {
        /// <summary>
        /// Must be assigned before Awake, which subscribes through it; Reset fills it from the
        /// required Payload component.
        /// </summary>
        public Payload Payload;

        public UnityEvent<Payload> OnPrimingStarted;
        public UnityEngine.Events.UnityEvent<Payload> OnPrimingCompleted;
        public UnityEngine.Events.UnityEvent<Payload> OnPrimingStopped;
        public UnityEngine.Events.UnityEvent<Payload> OnLaunched;
        public UnityEngine.Events.UnityEvent<Payload> OnTriggered;
        public UnityEngine.Events.UnityEvent<Payload> OnUnprimed;
        
        public abstract void OnPayloadPrimingStarted(Payload payload);

        public abstract void OnPayloadPrimingCompleted(Payload payload);

        public abstract void OnPayloadPrimingStopped(Payload payload);

        public abstract void OnPayloadLaunched(Payload payload);

        public abstract void OnTriggeringEffect(Payload payload);

        public abstract void OnPayloadUnprimed(Payload payload);

        public void Reset()
        {
            Payload = GetComponent<Payload>();
        }

        public void Awake()
        {
            Payload.OnPrimingStarted += OnPayloadPrimingStarted;
            Payload.OnPrimingCompleted += OnPayloadPrimingCompleted;
            Payload.OnPrimingStopped += OnPayloadPrimingStopped;
            Payload.OnLaunched += OnPayloadLaunched;
            Payload.OnTriggered += OnTriggeringEffect;
            Payload.OnUnprimed += OnPayloadUnprimed;
            // OnAwake runs after subscription, so subclass setup sees the handlers already
            // attached.
            OnAwake();
        }

        public void OnDestroy()
        {
            Payload.OnPrimingStarted -= OnPayloadPrimingStarted;
            Payload.OnPrimingCompleted -= OnPayloadPrimingCompleted;
            Payload.OnPrimingStopped -= OnPayloadPrimingStopped;
            Payload.OnLaunched -= OnPayloadLaunched;
            Payload.OnTriggered -= OnTriggeringEffect;
            Payload.OnUnprimed -= OnPayloadUnprimed;
        }

        public virtual void OnAwake()
        { }

        public void Start()
        {
            // This has to be in a void start because the awake
            // function gets called when the object is first spawned
            OfflineSimulationPanel.RegisterPayload(Payload);
        }

        /// <summary>
        /// Each of these methods forwards a payload callback to the matching UnityEvent.
        /// </summary>
        public void PayloadPrimingStarted(Payload payload)
        {
            OnPrimingStarted.Invoke(payload);
        }

        public void PayloadPrimingCompleted(Payload payload)
        {
            OnPrimingCompleted.Invoke(payload);
        }

        public void PayloadPrimingStopped(Payload payload)
        {
            OnPrimingStopped.Invoke(payload);
        }

        public void PayloadLaunched(Payload payload)
        {
            OnLaunched.Invoke(payload);
        }

        public void PayloadTriggered(Payload payload)
        {
            OnTriggered.Invoke(payload);
        }

        public void PayloadUnprimed(Payload payload)
        {
            OnUnprimed.Invoke(payload);
        }
    }
}
