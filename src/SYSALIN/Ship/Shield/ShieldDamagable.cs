/*
 * One directional shield segment whose HP lives on its Hull. A hit restarts the recharge delay,
 * damages the hull and raises ShieldHit, and FixedUpdate refills HP at the recharge speed once the
 * delay has passed. UpdateShieldState derives Active or Inactive from HP and raises its events
 * only on changes. Over Photon, the writing side sends just that state and readers apply it
 * through SetShieldState.
 */
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Object;
using SYSALIN.Space;
using ExitGames.Client.Photon;
using Gameplay.Damage;
using Gameplay.Utilities;
using Photon.Pun;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Serialization;
using Random = UnityEngine.Random;

namespace SYSALIN.Ship.Shield {
	public partial class ShieldDamagable : OrbitObject, ICollisionComponent {
		private Action _shieldChanged;
		private Action<bool> _isAuxiliaryActive;
		private Action<bool> _shieldStateChanged;
		private Action<DamageType, Vector3, Quaternion, bool> _shieldHit;

		/// <summary>
		/// Starts as Uninitialized, the enum's first value, which blocks recharging until a state
		/// is set.
		/// </summary>
		public State _state;

		public PlayerControlledShip _spaceCraftOwner;
		/// <summary>
		/// Time.time before which the shield neither recharges nor changes state while it still has
		/// HP.
		/// </summary>
		public float _delayRechargeUntilTime;

		public float maxAbsorption;
		[FormerlySerializedAs("rechargeSpeed")] public ModifiableFloat RechargeSpeed;
		[FormerlySerializedAs("rechargeDelay")] public ModifiableFloat RechargeDelay;
		[FormerlySerializedAs("absorption")] public ModifiableFloat Absorption;

		/// <summary>
		/// Last auxiliary flag reported, so IsAuxiliaryActive fires only when it flips.
		/// </summary>
		public bool wasActive;
		[SerializeField] public ShieldDirection direction;
		
		public event Action ShieldChanged {
			add => _shieldChanged += value;
			remove => _shieldChanged -= value;
		}
		
		/// <summary>
		/// True: Show auxiliary shield. False: Hide auxiliary shield.
		/// </summary>
		public event Action<bool> IsAuxiliaryActive {
			add => _isAuxiliaryActive += value;
			remove => _isAuxiliaryActive -= value;
		}

		/// <summary>
		/// True = Shield collapsed (empty). False = Shield restored (full).
		/// </summary>
		public event Action<bool> ShieldStateChanged {
			add => _shieldStateChanged += value;
			remove => _shieldStateChanged -= value;
		}

		public event Action<DamageType, Vector3, Quaternion, bool> ShieldHit {
			add => _shieldHit += value;
			remove => _shieldHit -= value;
		}

		public IOrbitObject MyObject => this;
		public bool IsDisabled {
			get => !enabled || !gameObject.activeSelf || !gameObject.activeInHierarchy;
			set => gameObject.SetActive(!value);
		}

		public bool IsShieldStateActive => _state == State.Active;

		public override void Start()
		{
			// Refilling before the state update lets a segment with positive maxAbsorption start
			// Active.
			RechargeShield();
			UpdateShieldState();
			base.Start();
		}

		public override void OnEnable() {
			base.OnEnable();
			// Defaults are added with this component as their source, so OnDisable removes exactly
			// these.
			RechargeSpeed.AddModifier(this, ShieldConfig.Default.rechargeSpeed);
			RechargeDelay.AddModifier(this, ShieldConfig.Default.rechargeDelay);
			Absorption.AddModifier(this, ShieldConfig.Default.absorption);
		}

		public override void OnDisable() {
			RechargeSpeed.RemoveModsFromSource(this);
			RechargeDelay.RemoveModsFromSource(this);
			Absorption.RemoveModsFromSource(this);
			base.OnDisable();
		}

		public override void OnDestroy() {
			// Unlike OnDisable, this clears modifiers from every source.
			RechargeSpeed.ClearAllModiers();
			RechargeDelay.ClearAllModiers();
			Absorption.ClearAllModiers();
			base.OnDestroy();
		}

		public void FixedUpdate() {
			if( !ShouldRecharge() ) {
				return;
			}
            
			// Recharge the shields; the speed is per second, so each step adds its share of it
			Hull.ApplyHitDamage(-RechargeSpeed.Value * Time.fixedDeltaTime);
			// Re-evaluating after each refill step turns a collapsed shield Active as soon as its
			// HP is above zero.
			UpdateShieldState();
		}

		public void RechargeShield() {
			Hull.SetHitPoints(maxAbsorption);
		}

		public bool ShouldRecharge() {
			return _state != State.Uninitialized && Time.time >= _delayRechargeUntilTime && Hull.Hp < Hull.MaxHp;
		}

		public override void ApplyHitDamage( float damage, OrbitObject source, DamageType damageType, Vector3 point, Quaternion rotation, bool friendlyFire = false) {
			// HP before the hit decides whether ShieldHit fires at all, and whether this hit
			// collapsed the shield by taking it from above zero to zero or below.
			var prevHp = Hull.Hp;
			// Every hit restarts the delay, even on an empty shield.
			DelayRecharge();
			Hull.ApplyHitDamage(damage, source, damageType);

			if( prevHp > 0f ) {
				_shieldHit?.Invoke(
					damageType,
					point,
					rotation,
					prevHp > 0 && Hull.Hp <= 0f
				);
			}

			UpdateShieldState();
		}

		public void UpdateShieldState() {
			var hasHp = Hull.Hp > 0f;
			// While HP remains and the delay runs, state and events stay frozen; a hit that
			// empties the shield still switches it to Inactive at once.
			if (hasHp && _delayRechargeUntilTime > Time.time) {
				return;
			}
			var wasShieldActive = IsShieldStateActive;
			_state = hasHp ? State.Active : State.Inactive;
			_shieldChanged?.Invoke();
			if (IsShieldStateActive != wasShieldActive) _shieldStateChanged?.Invoke(IsShieldStateActive);
			var isAuxiliaryActive = IsAuxiliaryShieldActive();
			if( isAuxiliaryActive != wasActive ) {
				wasActive = isAuxiliaryActive;
				_isAuxiliaryActive?.Invoke(isAuxiliaryActive);
			}
		}

		public void DelayRecharge() {
			var delay = RechargeDelay.Value;
			_delayRechargeUntilTime = Time.time + delay;
		}

		public bool IsAuxiliaryShieldActive() {
			// The auxiliary shield needs some HP left and a fill share under the game's threshold.
			return Hull.Hp > 0 && Hull.Pct < GameConstants.auxiliaryShieldPowerThreshold;
		}

		public override void OnPhotonSerializeView( PhotonStream stream, PhotonMessageInfo info) {
			if (stream.IsWriting) {
				// Only the state travels; HP is not sent.
				stream.SendNext(_state);
			} else {
				SetShieldState((State)stream.ReceiveNext());
			}
		}

		public void SetDisabled( bool disabled)
		{
			// Toggles only the component, which stops FixedUpdate from recharging.
			enabled = !disabled;
		}

		public void SetShieldState( State state) {
			// A state other than Active empties the local hull to match.
			if( state != State.Active ) {
				Hull.Kill();
			}
			
			var wasShieldActive = IsShieldStateActive;
			_state = state;
			_shieldChanged?.Invoke();
			if (IsShieldStateActive != wasShieldActive) _shieldStateChanged?.Invoke(IsShieldStateActive);
			var isAuxiliaryActive = IsAuxiliaryShieldActive();
			if( isAuxiliaryActive != wasActive ) {
				wasActive = isAuxiliaryActive;
				_isAuxiliaryActive?.Invoke(isAuxiliaryActive);
			}
		}

		[PunRPC]
		public void SendShieldHit( int damageTypeIndex, Vector3 hitPosition, Quaternion hitRotation, bool shieldCollapse) {
			// damageTypeIndex must be a valid index into DamageTypes.DamageTypeList.
			var damageType = DamageTypes.DamageTypeList[damageTypeIndex];
			_shieldHit?.Invoke(damageType, hitPosition, hitRotation, shieldCollapse);
		}

		/// <summary>
		/// Only delay and absorption come from the config; recharge speed has its own method, and
		/// hitPoints is not used here.
		/// </summary>
		public void AddShieldModifier(IModifierSource modSource, ShieldConfig config) {
			RechargeDelay.AddModifier(modSource, config.rechargeDelay);
			Absorption.AddModifier(modSource, config.absorption);
		}
        
		public void AddShieldRechargeModifier(IModifierSource modSource, float recharge) {
			RechargeSpeed.AddModifier(modSource, recharge);
		}

		/// <summary>
		/// Removes that source's modifiers from all three values, recharge speed included.
		/// </summary>
		public void RemoveShieldModifier(IModifierSource modSource) {
			RechargeSpeed.RemoveModsFromSource(modSource);
			RechargeDelay.RemoveModsFromSource(modSource);
			Absorption.RemoveModsFromSource(modSource);
		}

		public enum State {
			Uninitialized,
			Active,
			Inactive,
		}
	}
}
