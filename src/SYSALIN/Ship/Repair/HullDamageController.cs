/*
 * Tracks hull damage on a player ship and turns it into breaches that crew repair. On the owning
 * client, UpdateHp totals the HP lost. Once that total passes a configured remainder, each further
 * hit goes through OnDamageReceived, which rolls whether to break a breach before damaging the
 * hull. Repaired breaches call back to recompute the repairable and unrepairable pools held in
 * HullState, or to restore hull HP. Photon room callbacks give other players the conditions of
 * breaches whose CanTakeDamage is false, as custom properties keyed by each breach's index in the
 * breaches list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Space;
using SYSALIN.Utils;
using ExitGames.Client.Photon;
using Gameplay.Damage;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;

namespace SYSALIN.Ship.Repair {
	public partial class HullDamageController : MonoBehaviourPun, IInRoomCallbacks {
		[SerializeField] public PlayerControlledShip playerShip;
		[SerializeField] public List<HullBreach> breaches = new();
		[SerializeField] public HullDamageConfig damageConfig;

		public HullState _state;
		/// <summary>
		/// HP lost, as counted on the owning client; healing lowers it but never below zero, and
		/// other clients receive the new value through SetAccumulatedDamage when healing changes
		/// it.
		/// </summary>
		public float accumulatedDamage;

		public HullState State => _state;
		public HullDamageConfig Config => damageConfig;
		public List<HullBreach> Breaches => breaches;
		public int ActiveBreachesAmount => breaches.Count(item => item.CanTakeDamage);
		public float AccumulatedDamage => accumulatedDamage;
		
		/// <summary>
		/// Recomputes the pools from the breach amounts before the breaches themselves are reset,
		/// then zeroes the unrepairable pool.
		/// </summary>
		public void Reset() {
			UpdateRepairableHp();
			_state.unrepairableHp = 0;
			for( int i = 0; i < breaches.Count; i++ ) {
				breaches[i].Reset();
			}
		}

		public bool ContainsMajorBreach( out HullBreach majorBreach) {
			foreach( var breach in breaches ) {
				if( !breach.CanTakeDamage ) continue;
				if( breach.IsSmallBreach ) continue;
				majorBreach = breach;
				return true;
			}
			majorBreach = default;
			return false;
		}

		public bool ContainsMinorBreach( out HullBreach minorBreach) {
			foreach( var breach in breaches ) {
				if( !breach.CanTakeDamage ) continue;
				if( !breach.IsSmallBreach ) continue;
				minorBreach = breach;
				return true;
			}
			minorBreach = default;
			return false;
		}

		public int NumberOfMinorBreaches() {
			var count = 0;
			foreach( var breach in breaches ) {
				if( !breach.CanTakeDamage ) continue;
				if( !breach.IsSmallBreach ) continue;
				++count;
			}
			return count;
		}

		public int NumberOfMajorBreaches() {
			var count = 0;
			foreach( var breach in breaches ) {
				if( !breach.CanTakeDamage ) continue;
				if( breach.IsSmallBreach ) continue;
				++count;
			}
			return count;
		}


		/// <summary>
		/// Breaches are initialized before the state exists. After Reset, the repairable pool is
		/// seeded at ShipHp times initialMaxRepairableHpFraction with no unrepairable HP; e.g. 1000
		/// HP and 0.3 give 300.
		/// </summary>
		public void Awake() {
			foreach (var breach in breaches) {
				breach.Initialize(playerShip, damageConfig);
			}
			_state = new(playerShip);
			Reset();
			_state.SetRepairableHp(_state.ShipHp * damageConfig.initialMaxRepairableHpFraction, 0);
		}

		public void UpdateHp( float previousHp, float currentHp) {
			if (!photonView.IsMine) return;

			float delta = previousHp - currentHp;
			if( delta > 0 ) {
				accumulatedDamage += delta;
				// Breach rolls only happen once accumulated damage passes the remainder; e.g. with
				// a remainder of 50, hits of 30 and 30 trigger on the second hit, and every later
				// hit rolls again until healing lowers the total. The hull has already lost these
				// points, so the roll passes no damage of its own.
				if( accumulatedDamage > damageConfig.repairableDamageRemainder ) {
					OnDamageReceived(0, playerShip.SpaceCraft.Position, null, null);
				}
			} else {
				// Healing subtracts from the total and clamps at zero; e.g. 30 accumulated and a
				// 20 HP heal leave 10, while a 40 HP heal leaves 0.
				accumulatedDamage = Mathf.Max(accumulatedDamage + delta, 0);
				photonView.RPC("SetAccumulatedDamage", RpcTarget.Others, accumulatedDamage);
			}
		}

		public void OnEnable() {
			if (PhotonNetwork.InRoom)
			{
				PhotonNetwork.AddCallbackTarget(this);
			}
			foreach (var breach in breaches) {
				breach.Repaired += OnRepairedBreach;
			}
			
			UpdateRepairableHp();
			// Caps the configured maximum at ShipHp times initialMaxRepairableHpFraction, so each
			// enable can only keep or lower it; e.g. 1000 HP, 0.3 and a maximum of 500 give 300.
			damageConfig.maxRepairableHpFraction = Mathf.Min(_state.ShipHp * damageConfig.initialMaxRepairableHpFraction, damageConfig.maxRepairableHpFraction);
		}
		
		public void OnDisable() {
			PhotonNetwork.RemoveCallbackTarget(this);
			foreach (var breach in breaches) {
				breach.Repaired -= OnRepairedBreach;
			}
		}

		public void OnDestroy() {
			_state.playerShip.SpaceCraft.Hull.DamageReceived -= OnDamageReceived;
		}

		public void OnDamageReceived(float damage, Vector3 hitPosition, OrbitObject source, DamageType dmgType) {
			if (!photonView.IsMine) return;
			
			float randomChance = UnityEngine.Random.Range(0f, 1f);
			var repairableHpFraction = _state.repairableHp / damageConfig.maxRepairableHpFraction;

			// A breach is made when the roll is at or below damageToBreachFraction, or when hull
			// HP is at or below a quarter of max and the roll is at or below the pool share. E.g.
			// a breach fraction of 0.1, 200 of 1000 HP and a pool of 150 of 300 give 0.5, so a
			// roll of 0.3 breaches and 0.7 does not.
			if( (_state.ShipHp > playerShip.SpaceCraft.Hull.MaxHp / 4f || randomChance > repairableHpFraction)
			    && randomChance > damageConfig.damageToBreachFraction )
			{
				ApplyHullDamage(damage);
				return;
			} 
			CreateBreach();
			ApplyHullDamage(damage);
		}

		/// <summary>
		/// Needs at least one breach in the list. An active major breach blocks new ones, and while
		/// an active minor breach exists, a roll above majorToMinorRatio is also blocked. The
		/// target is drawn from all breaches and hit for its full MaxHp.
		/// </summary>
		public void CreateBreach() {
			var randomChance = UnityEngine.Random.Range(0f, 1f);

			if( ContainsMajorBreach(out _) ) {
				return;
			}

			if( randomChance > damageConfig.majorToMinorRatio ) {
				if( ContainsMinorBreach(out _) ) {
					return;
				}
			}
			var breach = breaches[UnityEngine.Random.Range(0, breaches.Count)];
			breach.ApplyHitDamage(breach.MaxHp, null, ShipStateMachine.DamageTypeStatic, breach.transform.position, breach.transform.rotation);
		}

		public void RepairDamage(float healAmount) {
			_state.repairableHp = Mathf.Min(_state.repairableHp + healAmount, damageConfig.maxRepairableHpFraction);
		}

		public void ApplyHullDamage(float damage) {
			// Unsubscribing around the hit keeps any DamageReceived it raises from re-entering
			// OnDamageReceived; the handler is subscribed again afterwards.
			playerShip.SpaceCraft.Hull.DamageReceived -= OnDamageReceived;
			playerShip.SpaceCraft.Hull.ApplyHitDamage(damage, null, damageConfig.damageType);
			playerShip.SpaceCraft.Hull.DamageReceived += OnDamageReceived;
		}

		public void OnRepairedBreach(HullBreach breach) {
			if( breach.IsSmallBreach ) {
				UpdateRepairableHp();
				return;
			}

			// Major breaches return DamageRepairPercent of current hull HP, e.g. 0.1 of 600 is 60.
			// That amount goes either into the repairable pool or straight onto the hull as
			// negative damage.
			if( damageConfig.repairDamageOnMajorBreach ) { 
				RepairDamage( breach.DamageRepairPercent * _state.ShipHp);
			} else {
				playerShip.SpaceCraft.Hull.ApplyHitDamage(-breach.DamageRepairPercent * _state.ShipHp);
			}
		}

		public void UpdateRepairableHp() {
			float repairableAmount = GetRepairableAmount();
			float unrepairableAmount = GetUnrepairableAmount();
			
			_state.SetRepairableHp(
				repairableAmount,
				unrepairableAmount
			);
		}

		public float GetRepairableAmount() {
			return breaches.Sum(item => item.Amount);
		}

		public float GetUnrepairableAmount() {
			var unrepairableHp = damageConfig.maxRepairableHpFraction - GetRepairableAmount();
			return unrepairableHp;
		}

		public HullBreach GetRandomEligibleBreach(BreachCondition condition) {
			return breaches.Where(item => item.Condition == condition).ToArray().GetRandomElement();
		}

		/// <summary>
		/// Applies conditions by index, so breachStates must follow the order of breaches and be no
		/// longer than it.
		/// </summary>
		public void SetBreachStates(List<BreachCondition> breachStates) {
			for (var i = 0; i < breachStates.Count; i++)
			{
				breaches[i].SetCondition(breachStates[i]);
			}
		}

		[PunRPC]
		public void SetAccumulatedDamage( float accDamage)
		{
			accumulatedDamage = accDamage;
		}

		public void FindBreaches() {
			breaches.Clear();
			var children = GetComponentsInChildren<HullBreach>();
			breaches.AddRange(children);
		}

		public void TEST_ApplyDamage() {
			playerShip.SpaceCraft.Hull.ApplyHitDamage(playerShip.SpaceCraft.Hull.Hp * damageConfig.breachDamageFraction);
		}

		public void OnPlayerEnteredRoom( Player newPlayer) {
			// Only the owner sends. Each breach whose CanTakeDamage is false is keyed by the
			// constant plus its index; the newcomer gets an empty table when none qualify.
			if (!photonView.IsMine) {
				return;
			}
			var propsToSend = new Hashtable();
			for (var i = 0; i < breaches.Count; i++)
			{
				var hullBreach = breaches[i];
				if (!hullBreach.CanTakeDamage) {
					propsToSend.Add(GameConstants.hullBreachNamePropertyKey + i, hullBreach.Condition);
				}
			}
			newPlayer.SetCustomProperties(propsToSend);
		}

		public void OnPlayerLeftRoom( Player otherPlayer) {
			
		}

		public void OnRoomPropertiesUpdate( Hashtable propertiesThatChanged) {
			
		}

		public void OnPlayerPropertiesUpdate( Player targetPlayer, Hashtable changedProps) {
			if (!photonView.IsMine) {
				return;
			}

			for (var i = 0; i < breaches.Count; i++) {
				var hullBreach = breaches[i];
				if (!hullBreach.CanTakeDamage) {
					var hkey = GameConstants.hullBreachNamePropertyKey + i;
					// Keys the player already holds are skipped, so the property updates that each
					// SetCustomProperties raises do not send them again.
					if (targetPlayer.CustomProperties.ContainsKey(hkey)) {
						continue;
					}

					Hashtable propsToSend = new Hashtable();
					propsToSend.Add(GameConstants.hullBreachNamePropertyKey + i, hullBreach.Condition);
					targetPlayer.SetCustomProperties(propsToSend);
				}
			}
		}

		public void OnMasterClientSwitched( Player newMasterClient) {
			
		}
	}
}
