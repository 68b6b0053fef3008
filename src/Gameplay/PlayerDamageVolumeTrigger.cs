/*
 * Damages and pushes the local player at a fixed interval while a Player-tagged collider is inside
 * this trigger. Enter and exit toggle a flag, and Update ticks while the flag is set. Each tick
 * past damageInterval applies damage, a push or both, then fires OnDamageApplied and plays the
 * sound if either happened.
 */
using Gameplay.Damage;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

namespace Gameplay
{
    public class PlayerDamageVolumeTrigger : MonoBehaviour
    {
        public const string PLAYER_TAG = "Player";

        [SerializeField] public DamageType damageType;

        [SerializeField] public float damageInterval;
        [SerializeField] public float damageAmount;
        [SerializeField] public float pushForce;
        [SerializeField] public Transform pushOrigin;
        [SerializeField] public FMODUnity.StudioEventEmitter onDamageAppliedSound;

        public UnityEvent OnDamageApplied;
        
        /// <summary>
        /// A single flag rather than a count, so with two Player-tagged colliders inside, the first
        /// exit clears it.
        /// </summary>
        public bool _isLocalPlayerInside;
        /// <summary>
        /// Starts at 0, so the first tick needs Time.time to pass damageInterval.
        /// </summary>
        public float _lastDamageTimeStamp;

        #region Unity Messages
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnTriggerEnter(Collider other) 
        {
            if (other.CompareTag(PLAYER_TAG))
                _isLocalPlayerInside = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnTriggerExit(Collider other) 
        {
            
            if (other.CompareTag(PLAYER_TAG))
                _isLocalPlayerInside = false;       
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
        {
            if(_isLocalPlayerInside)
                TryApplyAllEffects();
        }
        
        #endregion
        
        
        #region  Private Methods
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TryApplyAllEffects()
        {
            // Needs strictly more than damageInterval seconds: with interval 1 and a last tick at
            // 5.0, a call at 6.0 is skipped and one at 6.02 applies.
            if (Time.time - _lastDamageTimeStamp <= damageInterval)
                return;
            
            var didApplyEffect = false;
            // The stamp moves even when both amounts are zero and nothing is applied.
            _lastDamageTimeStamp = Time.time;

            if (damageAmount > 0)
            {
                ApplyDamage();
                didApplyEffect = true;
            }
            
            if (pushForce > 0)
            {
                ApplyForcePush();
                didApplyEffect = true;
            }
            
            if (didApplyEffect)
            {
                OnDamageApplied?.Invoke();
                FMODPlayer.PlayOneShot(onDamageAppliedSound);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ApplyDamage()
        {
            DamageDataPlus damageData = new DamageDataPlus();
            damageData.Amount = damageAmount;
            damageData.Damager = null;
            damageData.ToOverride = true;
            damageData.ToSendToServer = true;
            damageData.Type = damageType;

            // Unity's bool conversion also treats a destroyed manager as missing, in which case
            // the session player's HP is used after a warning.
            if (PlayerHPManager.Instance)
            { 
                PlayerHPManager.Instance.ModifyHealth(damageData);
            }
            else
            {
                UnityEngine.Debug.LogWarning("Failed to attempt a local hp update. HP mngr is null.");
                GameSession.Player.HP.ModifyHealth(damageData);
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ApplyForcePush()
        {
            // Needs pushOrigin assigned whenever pushForce is above zero, since its position is
            // read here.
            GameSession.Player.PlayerMove.ApplyForceAwayFromPoint(pushForce,pushOrigin.position,transform.position,true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDisable()
        {
            // Stops the ticking until a new OnTriggerEnter sets the flag again.
            _isLocalPlayerInside = false;
        }
        
        #endregion
    }
}
