/*
 * Base for behaviours that react when the DestroyableComponent on the same GameObject is hit or
 * killed. Awake subscribes to that component's OnHit and OnKilled and OnDestroy unsubscribes, so
 * the sibling component must exist for both. Each notification runs the overridable hook first,
 * then the matching UnityEvent.
 */
using BufferedEvents.Impacts;
using SYSALIN.Client.Player;
using FMODUnity;
using Gameplay;
using Opsive.UltimateCharacterController.Traits;
using Photon.Pun;
using ResourceAssets;
using UnityEngine;
using UnityEngine.Events;
using VFX;
using Random = UnityEngine.Random;

namespace SYSALIN.Space
{
    [RequireComponent(typeof(DestroyableComponent))]
    public class DestroyableComponentEffect : MonoBehaviour
    {
        public DestroyableComponent DestroyableComponent;
        public UnityEvent<DestroyableComponent> OnDestroyableHit;
        public UnityEvent<DestroyableComponent> OnDestroyableKilled;

        public virtual void Awake()
        {
            var destroyableComponent = GetComponent<DestroyableComponent>();
            destroyableComponent.OnHit += ComponentHit;
            destroyableComponent.OnKilled += ComponentKilled;
        }
        
        public void OnDestroy()
        {
            var destroyableComponent = GetComponent<DestroyableComponent>();
            destroyableComponent.OnHit -= ComponentHit;
            destroyableComponent.OnKilled -= ComponentKilled;
        }
        
        /// <summary>
        /// Editor reset fills the DestroyableComponent field, which ComponentHit passes to
        /// OnDestroyableHit; ComponentKilled passes the component it was given instead.
        /// </summary>
        public void Reset()
        {
            DestroyableComponent = GetComponent<DestroyableComponent>();
        }
        
        public void ComponentHit()
        {
            OnHit();
            OnDestroyableHit?.Invoke(DestroyableComponent);
        }
        
        public virtual void OnHit()
        {
        }
        
        public void ComponentKilled(DestroyableComponent destroyableComponent)
        {
            OnKilled(destroyableComponent);
            OnDestroyableKilled?.Invoke(destroyableComponent);
        }
        
        public virtual void OnKilled(DestroyableComponent destroyableComponent)
        {
        }
    }
}
