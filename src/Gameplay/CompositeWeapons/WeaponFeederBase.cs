using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Debug = UnityEngine.Debug;
using UnityEngine.Events;
using ResourceAssets;
using Gameplay.Utilities;
using Photon.Pun;
using UnityEngine.Serialization;
using SYSALIN;
using Unity.Mathematics;

namespace Gameplay.CompositeWeapons {
    public struct WeaponHitInfo {
        public readonly CompositeWeaponModule SourceWeapon;
        public readonly Damage.DamageType DamageType;
        public readonly SYSALIN.Client.Combat.DefenseType DefenseType;
        public readonly SYSALIN.Space.IDamageReceiver Target;
        public float Damage;

        /// <summary>
        /// No hit: no weapon, damage type, defense or target.
        /// </summary>
        public static readonly WeaponHitInfo Null = default;

        /// <summary>
        /// What a hit did to its target.
        /// </summary>
        public enum RESULT
        {
            HIT,
            KILL
        }

        public RESULT result;
        public bool isCritical;
        /// <summary>
        /// Set when the hit struck a weak point.
        /// </summary>
        public bool isLitheVulnerable;
        public WeaponDistribution.TYPE distributionType;
        /// <summary>
        /// The projectile that hit; null for hits without one.
        /// </summary>
        public WeaponProjectile Projectile;

        public WeaponHitInfo(CompositeWeaponModule sourceWeapon, Damage.DamageType damageType, SYSALIN.Client.Combat.DefenseType defenseType, SYSALIN.Space.IDamageReceiver target) : this() {
            SourceWeapon = sourceWeapon;
            DamageType = damageType;
            DefenseType = defenseType;
            Damage = 0f;
            Target = target;
        }
    }

    /// <summary>
    /// A WeaponFeeder manages the requirements for firing the weapon's barrels.
    /// It holds a magazine, manages spread, and fires projectiles.
    /// </summary>
    public abstract class WeaponFeederBase : WeaponElement, IReceiveWeaponInput {
        /// <summary>
        /// The prefab the weapon builds this element from: the element itself.
        /// </summary>
        public WeaponFeederBase ElementPrefab => this;

        /// <summary>
        /// If true, shooting will change player speed
        /// </summary>
        [SerializeField] public bool shootingModifiesRotationSpeed;
        /// <summary>
        /// Change in rotation speed during being in the fire engaged state
        /// </summary>
        [SerializeField] public FloatModifier shootingRotationSpeedModifier;
        /// <summary>
        /// A separate modifier source so rotation-speed changes from shooting can be told apart
        /// from other modifiers.
        /// </summary>
        public IModifierSource rotationModSource = new ModifierSource();
        /// <summary>
        /// Base spread added every time we shoot a projectile. Spread acts as a multiplier for the current direction vector of the player's aiming reticle:
        /// newAimDirection = Random(-Spread, Spread) * (UnityEngineAimReticle / GlobalUnitSize).normalized
        /// </summary>
        public float SpreadBase;
        /// <summary>
        /// Max spread (clamp)
        /// </summary>
        public float SpreadMax;
        public float SpreadDecreaseSpeed;
        public float SpreadIncreasePerSecond;
        public float SpreadRaw;

        /// <summary>
        /// OnFireStarted triggers when the player is pressing the button and the weapon feeder state is currently shootingEngaged, allowing for shots to be fired.
        /// </summary>
        public UnityEvent OnFireStarted;
        /// <summary>
        /// OnFireStopped triggers when the player releases the button and the weapon feeder state is no longer shootingEngaged, the weapon no longer firing.
        /// </summary>
        public UnityEvent OnFireStopped;
        /// <summary>
        /// Triggers when weapon barrels fire. Count is equal to how many barrels are on the device, not how many shots are fired
        /// </summary>
        public Action OnFire;
        public List<WeaponBarrelBase> Barrels;
        public WeaponProjectileRef Projectile;
        public WeaponMagazine Magazine;
        /// <summary>
        /// If we are trying to fire projectiles. If not, shooting does not consinder ROF and other requirements, 
        /// and will not lower the magazine pool, set barrels to persistent project, enable beam shooting, or trigger some effects in the beam and magazine classes.
        /// </summary>
        public bool shootingEngaged = false;
        //common vars
        public float spreadIncreaseFactor = 0f;
        public float spreadDecreaseFactor = 0f;

        public float Spread {
            get => SpreadRaw;
            set {
                // The clamp bounds scale with Accuracy, so Accuracy must be registered (Init)
                // before Spread is read or set.
                SpreadRaw = Mathf.Clamp(value, AdjustedSpreadBase, AdjustedSpreadMax);
            }
        }

        public float AdjustedSpreadBase {
            // Example: a SpreadBase of 0.5 with an Accuracy of 2 gives 1.0.
            get => SpreadBase * Accuracy.Value;
        }

        public float AdjustedSpreadMax {
            get => SpreadMax * Accuracy.Value;
        }

        public override bool ListenForInput {
            get => true;
        }

        /// <summary>
        /// Ticks spread, increasing it while firing.
        /// </summary>
        public virtual void FixedUpdate() {
            // Passing 0 projectiles applies only the per-second growth, scaled by Time.deltaTime.
            if (shootingEngaged)
                IncreaseSpread(0);
        }

        /// <summary>
        /// Initializes this weapon feeder. 
        /// </summary>
        /// <param name="module"></param>
        public override void Init(CompositeWeaponModule module) {
            base.Init(module);
            Magazine = module.MagazineModule;
            Barrels = module.barrelList;
            foreach (var barrel in Barrels)
                barrel.Init(module, this);
            //even without a magazine, at least ONE projectiles allotment for bullet will always be given to the weapons by default
            PlayerInputReciever.RegisterPlayerWeaponActionReciever(this);
            Debug.LogWarning("READD THIS: Composite Weapon Module 572");
        }

        /// <summary>
        /// IReceiveWeaponInput Interface Impl. 
        /// Used to redirect input from the player input reciever to self.
        /// </summary>
        /// <param name="type">The action type from the player.</param>
        /// <param name="data">New value for the action. Can be null.</param>
        public void OnDestroy() {
            PlayerInputReciever.UnregisterPlayerWeaponActionReciever(this);
        }

        public void OnWeaponInput(WeaponActionType type, object data) {
            switch (type) {
                case WeaponActionType.Shoot:
                    bool newShootEngageState = (bool)data;
                    // Releasing the trigger is always accepted, so the weapon still stops if it
                    // becomes untaken while firing.
                    if (!ListenForInput && !newShootEngageState) return; //only ignore deactive events. We want to shut it off when not taken and engaged
                    ShootingEngaged = newShootEngageState;
                    if (Magazine != null)
                        Magazine.ShootEngageState(shootingEngaged);
                    break;
                default:
                    return;
            }
        }

        #region shootstates

        /// <summary>
        /// If we are trying to fire the weapon. If the weapon is not shooting, regardless if the player is pressing fire
        /// all shooting logic such as spread increase, barrel firing, and magazine consumption doesn't take place.
        /// </summary>
        public bool ShootingEngaged {
            get {
                return shootingEngaged;
            }
            set {
                //save for later
                UnityAction OnStarted;

                // Only a change runs a handler; setting the value it already has runs neither.
                if (value) {
                    OnStarted = StartShoot;
                } else {
                    OnStarted = StopShoot;
                }

                //setup our decorator
                if (value != shootingEngaged) {
                    OnStarted();
                    shootingEngaged = value;
                }
            }
        }
        #endregion
        /// <summary>
        /// Adjusts the weapon spread, which is a multiplier for the weapon reticle
        /// </summary>
        /// <param name="deltaTime"></param>
        public void UpdateSpread(float deltaTime) {
            if (Spread > AdjustedSpreadBase) {
                // The decrease is a product of both adjusted bounds, so it scales with the square
                // of Accuracy.
                Spread -= SpreadDecreaseSpeed * AdjustedSpreadBase * spreadDecreaseFactor * deltaTime * AdjustedSpreadMax;
            }


            // Guards against overshooting below base, though the Spread setter already clamps.
            if (Spread < AdjustedSpreadBase) {
                Spread = AdjustedSpreadBase;
            }

        }

        /// <summary>
        /// Increases the weapon spread upon firing a projectile. This is a flat value.
        /// If projectiles is set to 0 it fakes a tick.
        /// </summary>
        /// <param name="projectiles">How many projectiles we are firing.</param>
        public void IncreaseSpread(int projectiles) {
            // Example: a base of 1 for 3 projectiles adds 3, plus SpreadIncreasePerSecond *
            // deltaTime * spreadIncreaseFactor.
            Spread += AdjustedSpreadBase * projectiles + SpreadIncreasePerSecond * Time.deltaTime * spreadIncreaseFactor;
        }

        /// <summary>
        /// Method for feeders to override saying they have begun firing. Triggers the OnFireStarted event.
        /// Called under the shootEngagedState setter, only when shootEngaged goes from false to true.
        /// </summary>
        public virtual void StartShoot() {
            Debug.Log("Started Firing");
            OnFireStarted.Invoke(); //makes the beam start firing
        }

        /// <summary>
        /// Method for feeders to override saying they have stopped firing. Triggers the OnFireStopped event.
        /// Called under the shootEngagedState setter, only when shootEngaged goes from true to false.
        /// </summary>
        public virtual void StopShoot() {
            OnFireStopped.Invoke();
        }

        public virtual WeaponBarrelBase[] InstantiateBarrels(WeaponBarrelPresentations barrelPresentations, List<WeaponBarrelPlacement> casingBarrelPlacements) {
            List<WeaponBarrelPlacement> barrelPlacements;

            //get the barrels on the feeder if there are any
            if (barrelPresentations != null) {
                // Feeder barrel placements take precedence over casing placements; a feeder with
                // presentations but no placements rejects the assembly.
                if (barrelPresentations.WeaponBarrelPlacements.Count > 0)
                    barrelPlacements = barrelPresentations.WeaponBarrelPlacements;
                else
                    return null; //unfitting feeder
                //otherwise get the barrels on the casing
            } else if (casingBarrelPlacements.Count > 0) {
                barrelPlacements = casingBarrelPlacements;
            } else {
                return null; //unfitting casing
            }

            var barrelPresentationsArr = new WeaponBarrelBase[barrelPlacements.Count];
            int i = 0;
            foreach (var barrelPlacement in barrelPlacements) {
                GameObject barrelPresentationGO = Instantiate(barrelPlacement.Barrel.gameObject, barrelPlacement.BarrelMountPoint.position, barrelPlacement.BarrelMountPoint.rotation);
                // Barrels always go on the "Weapon" layer and are parented to the feeder, keeping
                // their placement world pose.
                barrelPresentationGO.layer = LayerMask.NameToLayer("Weapon");
                barrelPresentationGO.transform.parent = this.transform;
                barrelPresentationsArr[i] = barrelPresentationGO.GetComponent<WeaponBarrelBase>();
                i++;
            }
            return barrelPresentationsArr;
        }

        /// <summary>
        /// Fires all barrels attached to the feeder.
        /// </summary>
        /// <param name="timeOffset">Time offset, used for prediction.</param>
        public virtual void FireAllBarrels(float timeOffset) {
            // The result of each barrel is ignored; a barrel that cannot fire does not stop the
            // others.
            for (int i = 0; i < Barrels.Count; i++) {
                bool shotFired = FireSingleBarrel(i, timeOffset);
            }
        }

        /// <summary>
        /// Fires the barrel at the specified index, creates effect, then consumes corresponding magazine ammo, effectivley erroring if no magazine is found..
        /// </summary>
        /// <param name="barrelIndex">The index of the barrel to fire.</param>
        /// /// <param name="timeOffset">Time offset, used for prediction.</param>
        public bool FireSingleBarrel(int barrelIndex, float timeOffset, int parallelShotCount = 1) {
            WeaponBarrelBase projector = Barrels[barrelIndex];

            //check to see if it should shoot. No magazine barrel will not have a magazine
            int projectileCount = MagazineValidateShoot();

            // Without a magazine MagazineValidateShoot returns 1, so the barrel always fires.
            if (projectileCount <= 0 && Magazine != null)
                return false; //It should not shoot, continue
            
            //Turn the effects on if they are not on already
            for (int i = 0; i < parallelShotCount; i++)
                projector.OnFire.Invoke();

            //now actually ask it to shoot
            int projectilesShot = projector.Shoot(projectileCount * parallelShotCount, timeOffset);
            // Integer division; each parallel shot consumes ammo once, so shots fired by the
            // parallel copies are not charged separately.
            ConsumeMagazineAmmo(projectilesShot / parallelShotCount);
            return true;
        }

        #region Spread Inferface
        public void UpdateBarrels(float deltaTime) {
            if (Barrels != null) {
                for (int i = 0; i < Barrels.Count; i++) {
                    Barrels[i].BarrelUpdate(deltaTime);
                }
            }
        }
        #endregion

        /// <summary>
        /// Whether the magazine, if any, holds enough for a shot.
        /// </summary>
        public bool CheckIfCanFire() {
            return MagazineValidateShoot() > 0;
        }

        /// <summary>
        /// The physics step, the time each FixedUpdate covers.
        /// </summary>
        public float deltaTime => Time.fixedDeltaTime;

        /// <summary>
        /// Whether there are barrels and the magazine, if any, allows a shot.
        /// </summary>
        public bool CanFire => Barrels != null && Barrels.Count > 0 && MagazineValidateShoot() > 0;

        /// <summary>
        /// Fires every barrel once and widens the spread for the shot.
        /// </summary>
        public virtual void Shoot(float power = 1f) {
            if (Barrels == null || Barrels.Count == 0) return;
            FireAllBarrels(0f);
            IncreaseSpread(Mathf.Max(1, Mathf.RoundToInt(power)));
            OnFire?.Invoke();
        }

        /// <summary>
        /// Fires when the weapon can; a single shot fires exactly once.
        /// </summary>
        public virtual void TryShoot(bool singleShot = false) {
            if (!CanFire) return;
            Shoot();
        }

        #region magazine
        /// <summary>
        /// Confirms if this weapon is making a request to fire its barrels.
        /// </summary>
        /// <return>The number of projectiles the gun can shoot.</return>
        public int MagazineValidateShoot() {
            if (Magazine == null) {
                // With no magazine exactly one projectile is allowed per request.
                return 1;
            }
            return Magazine.CanFire();
        }

        //Consume magazine ammo after shooting the last barrel, if there is a magazine
        /// <summary>
        /// Consume magazines ammo. Even if no magazine is on the feeder, it won't error as MagazineValidateShoot() will simply return 1, assuming it's fine.
        /// </summary>
        /// <param name="projectilesShot">The amount - excluding multishot projectiles - to fire.</param>
        public void ConsumeMagazineAmmo(int projectilesShot) {
            // With no magazine firing never consumes anything.
            if (Magazine == null) return;

            Magazine.TriggerFire(projectilesShot);
        }
        #endregion
    }
}
