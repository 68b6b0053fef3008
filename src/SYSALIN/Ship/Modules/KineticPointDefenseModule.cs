/*
 * Runs a point defence turret as a state machine stepped from FixedUpdate. In Idle it looks for
 * the ship's closest threatening projectile within counter-measure range and claims it. In
 * TargetAcquired it aims at a lead-predicted point and, once the tracking time has passed and the
 * barrel points at the target, fires a burst and enters Cooldown before returning to
 * TargetAcquired. Losing the target or running short of ammo goes to LossOfTarget, which falls
 * back to Idle after a timeout, and loss of power forces PowerDisabled. A static list shared by
 * all instances, with each target's TargetedBy counter, records claimed projectiles, and
 * OnPhotonSerializeView mirrors ammo, state and feeder state to other clients.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using SYSALIN.Ship.Modules.Weapons;
using SYSALIN.Ship.Modules.Weapons.KineticPointDefense;
using SYSALIN.Space;
using UnityEngine;
using Gameplay;
using Gameplay.Ship.Torpedoes;
using Gameplay.Utilities;
using Gameplay.Damage;
using Gameplay.Ship.VoidJump;
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine.Events;

namespace SYSALIN.Ship.Modules {
	using Debug= UnityEngine.Debug;

    public partial class KineticPointDefenseModule : WeaponModule {
		// What it will do
		public ModifiableFloat TrackingRange;     // tracking.range meters (100 - 1000)
		/// <summary>
		/// Compared in TickCooldown against the seconds spent in Cooldown.
		/// </summary>
		public ModifiableFloat CooldownAfterBurst; //cooldown.after.burst
		/// <summary>
		/// Divides AmmoUsedPerBurst in GetAmmoToBeConsumed, so a larger value makes each burst
		/// cheaper.
		/// </summary>
		public ModifiableFloat MagazineConsumptionEfficiency = new ModifiableFloat(1.0f);
		public DamageType DamageType; // should be HE_SP (DamageType.HighExplosive | DamageType.Spacial)
		public float AmmoUsedPerBurst;       // magazine.capacity units needed each burst
		public float BurstDuration;           // burst.duration seconds (1 - 10)
		public float CooldownAfterLossOfTarget;  //loss.target.cooldown seconds (0 - 30)
		public float TurretTrackingAngularSpeed;   // barrel.rotation.speed
		public float TrackingTimeBeforeBurst;      // tracking.time seconds (1 - 30)
		public float FeederTravelDuration= 1;	// kpd.feeder.transitTime seconds (1-10)
		/// <summary>
		/// The setter restarts the arrival timer only on a real change; writing _feederState
		/// directly, as OnPhotonSerializeView does, leaves the timer untouched.
		/// </summary>
		public KineticAmmoFeederState FeederState {
			get => _feederState;
			set {
				if(_feederState != value) {
					_feederState= value;
					_feederArrivalTime= Time.time + FeederTravelDuration;
				}
			}
		}
		public KineticAmmoFeederState _feederState;
		/// <summary>
		/// Set by the FeederState setter as Time.time plus FeederTravelDuration, for example 12 + 1
		/// = 13.
		/// </summary>
		public float _feederArrivalTime;
		
		public float ProjectileSpeed { get; set; }
		public KineticAmmoFeeder _kineticAmmoFeeder;
		
		// Logic State
		public enum LogicState {
			TargetAcquired,
			Cooldown,
			LossOfTarget,
			Idle,
			PowerDisabled,
		}
		
		/// <summary>
		/// Checked against GetAmmoToBeConsumed before targeting and before firing; the code here
		/// only sets it in Awake and when reading the network stream.
		/// </summary>
		public float AmmoCount { get; set; }
		
		public UnityEvent OnFireStarted;
		public UnityEvent OnFireEnded;
		public UnityEvent OnTargetTrackingStarted;
		public UnityEvent OnTargetTrackingStopped;
		
		/// <summary>
		/// Receives the burst length in seconds from FireBurstAtTarget; the length is only computed
		/// when something is subscribed.
		/// </summary>
		public System.Action<float> OnBurstFire;
		public System.Action OnSpinUp;
		public System.Action OnSpinDown;

		/// <summary>
		/// Normally changed through SetLogicState; OnPhotonSerializeView writes it directly, which
		/// raises no tracking events and does not reset _timeInState.
		/// </summary>
		public LogicState _state = LogicState.Idle;
		/// <summary>
		/// Seconds since the last state change, reset by SetLogicState and advanced by
		/// TickLogicState each physics step.
		/// </summary>
		public float _timeInState = 0;
		public float _timeToProjectileDestruction = 0;
		/// <summary>
		/// Position seen on the previous GetPredictedPosition call, used to estimate target
		/// velocity; set back to zero when a dead target is dropped in LossOfTarget.
		/// </summary>
		public Vector3 _targetPreviousPosition;

		public IDamageReceiver _targetProjectile;
		/// <summary>
		/// Static, so shared by all turret instances. SetTarget appends and RemoveTargetTracking
		/// removes one matching entry, so a projectile added twice stays listed until it is
		/// released twice.
		/// </summary>
		public static readonly List<IDamageReceiver> AlreadyTrackedProjectileList = new List<IDamageReceiver>();
		
		public VoidJumpSystem voidJumpSystem;
		
		/************************************************************************************************************/

		public LogicState State => _state;
		/// <summary>
		/// Null until the feeder is on the barrel; from then on it reads _targetProjectile without
		/// a null check.
		/// </summary>
		public Transform TargetTransform => _feederState != KineticAmmoFeederState.OnBarrel ? null : _targetProjectile.Transform;
		/// <summary>
		/// True only when all four hold: the turret is in TargetAcquired, the feeder is on the
		/// barrel, the target transform exists and the target is alive.
		/// </summary>
		public bool HasValidTarget => State == LogicState.TargetAcquired && this._feederState == KineticAmmoFeederState.OnBarrel && _targetProjectile.Transform != null && _targetProjectile.IsAlive;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Awake() {
			base.Awake();

			_kineticAmmoFeeder = GetComponent<KineticAmmoFeeder>();

			TrackingRange = new ModifiableFloat(1000.0f);
			CooldownAfterBurst = new ModifiableFloat(1.0f);
			DamageType = DamageType.HighExplosive | DamageType.Spacial;
			AmmoUsedPerBurst    = 20.0f;                // units
			BurstDuration       = 4.9f;                // seconds
			TurretTrackingAngularSpeed  = (float) System.Math.PI / 8; // 22.5 degrees per second
			TrackingTimeBeforeBurst     = 3.0f;                // seconds
			CooldownAfterLossOfTarget   = 3.0f;                // seconds
			ProjectileSpeed    = 500.0f;          // 500 m/s

			// Against the 20 units per burst set above, this covers a single burst when the
			// consumption efficiency is 1.
			AmmoCount = 20;
			MagazineConsumptionEfficiency.AddPercentageBonus(1, 1.0f, this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Start() {
			base.Start();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void OnDisable()
		{
			if(null != _targetProjectile)
			{
				// Releases this turret's claim, so other turrets may pick the projectile.
				RemoveTargetTracking(_targetProjectile);
			}

			enabled= false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void FixedUpdate()
		{
			base.FixedUpdate();

			// Power loss overrides any state each step; SetLogicState ignores the call when
			// already PowerDisabled, so the timer is not reset every step.
			if (!HasPower)
				SetLogicState( LogicState.PowerDisabled );

			TickLogicState();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetLogicState( LogicState newState )
		{
			// Requests for the current state do nothing, so events fire and _timeInState resets
			// only on real transitions. Leaving Idle for any state, PowerDisabled included, raises
			// OnTargetTrackingStarted, and entering Idle from any other state raises
			// OnTargetTrackingStopped.
			if (newState != _state) {
				if (_state == LogicState.Idle) {
					OnTargetTrackingStarted?.Invoke();
				}
				else if (newState == LogicState.Idle) {
					OnTargetTrackingStopped?.Invoke();
				}
				Console.WriteLine("[KineticPointDefenseModule] FSM state changed from {0} to {1}", _state, newState);
			
				_state = newState;
				_timeInState = 0;
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RemoveCurrentTarget()
		{
			RemoveTargetTracking(_targetProjectile);
			_targetProjectile = null;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RemoveTargetTracking( IDamageReceiver target )
		{
			if(null != target)
			{
				// Undoes one claim by decrementing TargetedBy and removing one list entry; a null
				// target is ignored.
				target.TargetedBy-= 1;
				AlreadyTrackedProjectileList.Remove(target);
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetTarget( IDamageReceiver newTarget ) {
			// The old claim is released before the new one is taken. Resetting the feeder to
			// NotUsed restarts its arrival timer if it was in another state. newTarget is
			// dereferenced, so it must not be null.
			var oldTarget= _targetProjectile;
			
			if(null != oldTarget)
			{
				RemoveTargetTracking(oldTarget);
			}
			_targetProjectile = newTarget;
			FeederState       = KineticAmmoFeederState.NotUsed;

			newTarget.TargetedBy += 1;

			AlreadyTrackedProjectileList.Add(newTarget);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsTargetAlreadyTracked(IDamageReceiver target)
		{
			// A linear scan with reference comparison; an empty list returns false at once.
			if(AlreadyTrackedProjectileList.Count == 0)
			{
				return false;
			}

			for(int i = 0; i < AlreadyTrackedProjectileList.Count; ++i)
			{
				if(AlreadyTrackedProjectileList[i] == target)
				{
					return true;
				}
			}

			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public float GetAmmoToBeConsumed() {
			// Example: 20 units per burst with an efficiency of 2 needs 10 units.
			return AmmoUsedPerBurst / (float) MagazineConsumptionEfficiency;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void TickLogicState() {
			// Called from FixedUpdate, where Unity's Time.deltaTime returns the fixed timestep, so
			// _timeInState counts physics time.
			var delta = Time.deltaTime;
			_timeInState += delta;
			
			switch(_state) {
				case LogicState.TargetAcquired:
					TickTargetAcquired();
					break;
				case LogicState.Cooldown:
					TickCooldown();
					break;
				case LogicState.LossOfTarget:
					// Returns to Idle after CooldownAfterLossOfTarget seconds; before then, a
					// target that has died is released and the feeder is reset.
					if (_timeInState >= CooldownAfterLossOfTarget) {
						SetLogicState(LogicState.Idle);
					} else if (null != _targetProjectile && !_targetProjectile.IsAlive) {
						RemoveTargetTracking(_targetProjectile);
						_targetProjectile   = null;
						_targetPreviousPosition = Vector3.zero;
						FeederState          = KineticAmmoFeederState.NotUsed;
					}

					break;
				case LogicState.Idle:
					// The target search runs only from Idle, so a turret already holding a
					// projectile does not look for another.
					CheckForTarget();
					
					// Fall back to KPD idle rotation if we didn't find
					// anything to shoot at.
					if (_state != LogicState.TargetAcquired) {
						// Spins the first striker about its local X axis at 720 × 3 = 2160 degrees
						// per second while no target is held.
						Strikers[ 0 ].transform.Rotate( new Vector3( 1, 0, 0 ), Time.deltaTime * 720 * 3 );	
					}
				
					break;
				case LogicState.PowerDisabled:
					if (HasPower) {
						SetLogicState(LogicState.Idle);
					}
				
					break;
			}
		}
		
		#region States
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void TickTargetAcquired()
		{
			// The viability check and the ammo check run in the same step, and too little ammo for
			// a burst sends the turret to LossOfTarget.
			if(!IsPhysicallyViable(_targetProjectile))
			{
				RemoveTargetTracking(_targetProjectile);
				_targetProjectile = null;
				SetLogicState(LogicState.LossOfTarget);
			}
			if (AmmoCount >= GetAmmoToBeConsumed()) {
				// Firing waits for TrackingTimeBeforeBurst seconds in this state and for
				// IsReadyToFireOnTarget, which also turns the turret each step.
				if (_timeInState >= TrackingTimeBeforeBurst) {

					if( IsReadyToFireOnTarget() ) {
						FireBurstAtTarget();
						SetLogicState(LogicState.Cooldown);
					}
				}
			}
			else {
				SetLogicState(LogicState.LossOfTarget);
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void TickCooldown()
		{
			if(!IsPhysicallyViable(_targetProjectile))
			{
				RemoveTargetTracking(_targetProjectile);
				_targetProjectile = null;
				SetLogicState(LogicState.LossOfTarget);
			}
			else {
					// After more than CooldownAfterBurst seconds the turret returns to
					// TargetAcquired with _timeInState at zero, so the next burst again waits the
					// full tracking time.
					if (_timeInState > CooldownAfterBurst)
					SetLogicState(LogicState.TargetAcquired);
			}
		}
		#endregion
		#region Methods

		#region Health
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CheckForTarget() {
			// Cached on first use from the reactor module's cell.
			if( null == voidJumpSystem )
			{
				voidJumpSystem = _shipReactorModule.Cell.VoidJumpSystem;
			}
			
			// No targeting happens while the void jump system is in Counter or PrepareCollider.
			if (voidJumpSystem != null && (voidJumpSystem.State == VoidJumpState.Counter || voidJumpSystem.State == VoidJumpState.PrepareCollider)) {
				return;
			}

			var ship = ShipDefinition;

			var damageReceiver = ship.DamageReceiver;

			// A positive threat level on any of the four sides counts as a detected torpedo.
			var enemyTorpedoDetected= damageReceiver.backThreatLevel > 0 || damageReceiver.fronThreatLevel > 0 ||
					damageReceiver.leftThreatLevel > 0 || damageReceiver.rightThreatLevel > 0;

			var ammoAvailable = AmmoCount >= GetAmmoToBeConsumed();

			if (ammoAvailable == false) {
				return;
			}

			if (voidJumpSystem != null)
			{
				// Add counter measures if enemy torpedoe is detected
				if(null != voidJumpSystem && enemyTorpedoDetected == true)
				{
					float range = voidJumpSystem.GetCounterMeasureRange();
					float projectileSpeedMultiplier = voidJumpSystem.GetCounterMeasureProjectileSpeed();
					float torpedoSpeedMultiplier = voidJumpSystem.GetCounterMeasureTorpedoSpeed();

					// Example: a counter-measure range of 0.5 and a NaviStatus range of 1000 give
					// a range of 500.
					range = range * ShipDefinition.NaviStatus.Range;
					
					if( null != _targetProjectile && _targetProjectile.IsAlive )
					{
						if (IsTargetAlreadyTracked(_targetProjectile))
						{
							_targetProjectile = null;
						}
					}

					if( null == _targetProjectile)
					{
						// The claimed target comes from the coordinate system's point info at the
						// projectile's position and must lie within range; a missing projectile
						// gives distance 0 but is rejected by the null check.
						var projectile = damageReceiver.closestThreadlyProjectile;
						var distance = projectile == null ? 0.0f : Vector3.Distance( projectile.transform.position, transform.position );
						
						if (projectile != null && distance <= range)
						{
							var coordinateSystem = ShipDefinition.DeviceBootCaptain.CoordinateSystem.GetPointInfo(projectile.transform.position);
			
							SetTarget(coordinateSystem.contextualDamageReceiver);
							SetLogicState(LogicState.TargetAcquired);
							
						}
					}
				}
			}
		}
		#endregion
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsReadyToFireOnTarget() {
			if (_targetProjectile == null)
				return false;

			var targetTransform = _targetProjectile.Transform;

			if (targetTransform == null)
				return false;

			var ownTransform = transform;
			var targetPosition = targetTransform.position;
			var ownPosition = ownTransform.position;

			var predictedPosition = GetPredictedPosition( _targetProjectile);
			var mountTransform = Mount.transform;

			// FireController turns the mount toward the lead point, and tracking is refreshed only
			// when it returns true. Firing is allowed once the mount points within the target's
			// physical radius of that point.
			if (TurretManager.FireController(mountTransform, ownTransform.up, predictedPosition, TurretTrackingAngularSpeed))
				UpdateTargetTracking( _targetProjectile);

			return TurretManager.IsPointingAtPlanet(mountTransform, ownTransform.up, predictedPosition, _targetProjectile.physicalRadius );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool HasLostTarget() {
			return _targetProjectile == null || !_targetProjectile.IsAlive;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void FireBurstAtTarget() {
			// Setting the feeder to GoingToBarrel restarts its arrival timer. Example: a 4.9 s
			// burst with a multiplier of 2 lasts 9.8 s.
			FeederState= KineticAmmoFeederState.GoingToBarrel;
			
			if(null != OnBurstFire)
			{
				var burstLength = BurstDuration;

				if( voidJumpSystem != null )
				{
					burstLength *= voidJumpSystem.GetKpdBurstMultiplier();
				}
				
				OnBurstFire.Invoke(burstLength);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UpdateTargetTracking( IDamageReceiver target ) {
			var position1 = Mount.transform.position;
			var position2 = target.Transform.position;

			// Non-kinetic damage types aim at the lead-predicted point; kinetic damage aims at the
			// current position.
			if (DamageType != DamageType.Kinetic)
				position2 = GetPredictedPosition(target);
			
			var coordinateSystem = ShipDefinition.DeviceBootCaptain.CoordinateSystem.GetPointInfo(position2);

			if (coordinateSystem != null)
			{
				// If the point now belongs to a different damage receiver, the claim is released
				// and the turret goes to LossOfTarget, while _targetProjectile stays set.
				if (coordinateSystem.contextualDamageReceiver != target)
				{
					RemoveTargetTracking(target);
					SetLogicState(LogicState.LossOfTarget);
				}

				if (coordinateSystem == ShipDefinition.DeviceBootCaptain.CoordinateSystem.CurrentCoordinates)
				{
					position1 += transform.up * Vector3.Distance(position1, position2);
				}
			}

			var normalized = (transform.position - position2).normalized;

			var forwardRot = Quaternion.FromToRotation(Vector3.up, normalized);
			
			// RUNNING THE MAIN BARREL WHILE TRACKING

			var fsTargetLocked = PlayerSettingsProviderSystem.RelevantSettings.uiFsTargetLock;

			// With the player's target-lock setting on, every turret on the mount is driven toward
			// the aimed point.
			if(fsTargetLocked == true)
			{
				var targetProjectile = target;
				var range = Vector3.Distance(transform.position, targetProjectile.Transform.position);

				foreach(var mount in Mount.ListTurret)
				{
					TurretManager.SingleBarrelControllTowards( mount, transform.forward, position2);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Vector3 GetPredictedPosition(IDamageReceiver target) {
			// Flight time is distance over ProjectileSpeed, and velocity is the change since the
			// last call divided by the step. Example: 1000 m at 500 m/s is 2 s, and a move of 1 m
			// in a 0.02 s step is 50 m/s, so the point leads by 100 m. Each call overwrites
			// _targetPreviousPosition, so the result depends on when the method last ran.
			var currentPosition= target.Transform.position;
			
			var distance = Vector3.Distance(target.Transform.position, transform.position);
			var predictedTime = distance / ProjectileSpeed;
			
			var velocity = (currentPosition - _targetPreviousPosition) / Time.deltaTime;
			_targetPreviousPosition = currentPosition;

			var position = currentPosition + velocity * predictedTime;

			return position;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool AreBarrelsReady() {
			return this._feederState == KineticAmmoFeederState.OnBarrel;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void EnterStateOn() {
			base.EnterStateOn();
			SetLogicState( LogicState.Idle );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void EnterStateOff() {
			base.EnterStateOff();
			SetLogicState( LogicState.PowerDisabled );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void BurstStrikeProjectile() {
			if(null != _targetProjectile)
			{
				// The claim is released at once, before the delayed hit lands. The delay is the
				// void jump system's counter-measure destruction delay, or 0 when there is none.
				var projectile= _targetProjectile;
				
				RemoveTargetTracking(_targetProjectile);
				
				if( null != voidJumpSystem )
				{
					_timeToProjectileDestruction= voidJumpSystem.GetCounterMeasureDestructionDelay();
				
					var projectileDestroyer= DestroyProjectile(projectile, _timeToProjectileDestruction);
					
					StartCoroutine( projectileDestroyer );
				}
				else
				{
					_timeToProjectileDestruction= 0.0f;
				
					var projectileDestroyer= DestroyProjectile(projectile, _timeToProjectileDestruction);
					
					StartCoroutine( projectileDestroyer );
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IEnumerator DestroyProjectile( IDamageReceiver targetProjectile, float timeToDestruction )
		{
			// The damage data is built before the wait. After the delay the projectile is damaged
			// only if it is still alive, so a target already destroyed takes no second hit.
			var damageData= new DamageData(BaseDamageCalculator.DefaultDamageHealth, damageType: DamageType, 0, 0, 0); 
			
			yield return new WaitForSeconds(timeToDestruction);

			if(targetProjectile is TorpedoController controller) {
				_kineticAmmoFeeder.SetAmmoTypeToTorpedo();
			}

			if(targetProjectile.IsAlive)
			{
				targetProjectile.GetDamage(damageData);
			}

			yield break;
		}

		#endregion
		
		/************************************************************************************************************/

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
		{
			// Reads must follow the write order exactly: ammo, then state, then feeder state, with
			// the enums sent as ints. Received values go straight into the fields, bypassing
			// SetLogicState and the FeederState setter, so no events fire and no timers restart.
			if(stream.IsWriting == true)
			{
				stream.SendNext(AmmoCount);
				stream.SendNext((int)_state);
				stream.SendNext((int)_feederState);
			}
			else
			{
				AmmoCount = (float)stream.ReceiveNext();
				_state = (LogicState)(int)stream.ReceiveNext();
				_feederState = (KineticAmmoFeederState)(int)stream.ReceiveNext();
			}
		}
    }
}
