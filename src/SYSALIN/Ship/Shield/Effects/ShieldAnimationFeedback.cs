/*
 * Drives shield animator triggers from the ShieldDamagable on the same object: turning the shield
 * on or off sets the enabled or disabled trigger, and each hit sets the hit trigger. Trigger names
 * are hashed once in Awake, and the event handlers are removed in OnDestroy.
 */
using UnityEngine;
using Gameplay.Damage;

namespace SYSALIN.Ship.Shield.Effects
{
    public class ShieldAnimationFeedback : MonoBehaviour
    {
        public ShieldDamagable _shieldDamagable;
        [SerializeField] public Animator animator;
        [SerializeField] public string onShieldEnabled;
        [SerializeField] public string onShieldHit;
        [SerializeField] public string onShieldDisabled;

        public int _shieldEnabled;
        public int _shieldHit;
        public int _shieldDisabled;

        public void Awake()
        {
            _shieldDamagable = GetComponent<ShieldDamagable>();

            _shieldDamagable.ShieldHit += ShieldHit;
            _shieldDamagable.ShieldStateChanged += ShieldStateChanged;

            // Hashing once lets each trigger call use an int instead of a string lookup.
            _shieldEnabled = Animator.StringToHash(onShieldEnabled);
            _shieldHit = Animator.StringToHash(onShieldHit);
            _shieldDisabled = Animator.StringToHash(onShieldDisabled);
        }

        public void OnDestroy()
        {
            _shieldDamagable.ShieldHit -= ShieldHit;
            _shieldDamagable.ShieldStateChanged -= ShieldStateChanged;
        }

        public void ShieldStateChanged(bool active)
        {
            if (active)
                animator.SetTrigger(_shieldEnabled);
            else
                animator.SetTrigger(_shieldDisabled);
        }

        public void ShieldHit(DamageType _, Vector3 __, Quaternion ___, bool ____)
        {
            // Clearing all three triggers first keeps a pending enable or disable trigger from
            // playing after the hit animation.
            ResetTriggers();

            animator.SetTrigger(_shieldHit);
        }

        public void ResetTriggers()
        {
            animator.ResetTrigger(_shieldEnabled);
            animator.ResetTrigger(_shieldHit);
            animator.ResetTrigger(_shieldDisabled);
        }
    }
}
