using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using System.Collections;
using SYSALIN.Space;
using ResourceAssets;
using Gameplay.Damage;

namespace Gameplay.CompositeWeapons {
    /// <summary>
    /// Weapon element that fires projectiles for a weapon feeder.
    /// </summary>
    public class WeaponBarrelBase : WeaponElement {
        /// <summary>
        /// Prefab to instantiate
        /// </summary>
        [SerializeField] public WeaponProjectile _projectile;

        /// <summary>
        /// How many projectiles this barrel fires in a volley. This could be a larger amount than allowed by the feeder (for example, adding an extra buckshot shell to each shotgun volley)
        /// </summary>
        [SerializeField, FormerlySerializedAs("ProjectileCount")] public int _projectileCount;

        /// <summary>
        /// Position to spawn the projectile
        /// </summary>
        public Transform ProjectileSpawnTransform;

        /// <summary>
        /// If true, the projectile shoot ticks every frame. Used for beam weapons
        /// </summary>
        [SerializeField] public bool _persistentProjectile;

        /// <summary>
        /// Triggers on shoot (every projectile)
        /// </summary>
        public UnityEvent OnFire;
        /// <summary>
        /// Triggers when barrel is told to start shooting
        /// </summary>
        public UnityEvent OnFireEngaged;
        /// <summary>
        /// Triggers when barrel is told to stop shooting
        /// </summary>
        public UnityEvent OnFireDissengage;

        /// <summary>
        /// If true, this barrel fires in a staggered volley, with a interval between shells.
        /// </summary>
        [SerializeField] public bool useDelayedMultiFire;

        /// <summary>
        /// The time each subsequent shell is delayed on fire.
        /// </summary>
        [SerializeField] public float multiFireInterval;

        /// <summary>
        /// If true, applies the melee emission noise
        /// </summary>
        [Header("Emission Settings"), SerializeField] public bool useNoise;
        /// <summary>
        /// How long the emissions noise for firing lasts.
        /// </summary>
        [SerializeField] public float shotNoiseDuration;
        /// <summary>
        /// How much emission noise spikes when shooting
        /// </summary>
        [SerializeField] public float shotNoiseAmount;

        /// <summary>
        /// The weapon feeder this barrel draws from.
        /// </summary>
        public WeaponFeederBase weaponFeeder;

        /// <summary>
        /// The damage type tied to this barrel.
        /// </summary>
        public DamageType modifiedDamageType;

        public bool UsesMultiShot {
            get => (_projectileCount > 1);
        }

        public bool PersistentProjectile => _persistentProjectile;

        public WeaponProjectile Projectile {
            get => _projectile;
        }

        /// <summary>
        /// Base initialization function. Called like this:
        ///     localBarrel.Init(playerModule, this);
        /// </summary>
        /// <param name="module">The player's composite weapon module.</param>
        /// <param name="feeder">The weapon feeder this barrel will draw from.</param>
        public virtual void Init(CompositeWeaponModule module, WeaponFeederBase feeder) {
            weaponFeeder = feeder;
            WeaponBase = module;
        }

        /// <summary>
        /// Called by the player per update cycle.
        /// </summary>
        /// <param name="deltaTime"></param>
        public virtual void BarrelUpdate(float deltaTime) {
        }

        /// <summary>
        /// The component that makes this barrel's bullets: its projectile.
        /// </summary>
        public WeaponProjectile _bulletComponent => _projectile;

        /// <summary>
        /// Whether the barrel's feeder lets it shoot now; a barrel without a feeder always can.
        /// </summary>
        public bool CanFire() {
            return weaponFeeder == null || weaponFeeder.MagazineValidateShoot() > 0;
        }

        /// <summary>
        /// Fires one volley of the barrel's projectiles through its feeder's magazine and returns
        /// how many projectiles went out.
        /// </summary>
        public int TriggerFire() {
            if (!CanFire()) return 0;
            int limit = weaponFeeder == null ? Mathf.Max(1, _projectileCount) : Mathf.Min(Mathf.Max(1, _projectileCount), weaponFeeder.MagazineValidateShoot());
            int shot = Shoot(limit);
            if (weaponFeeder != null) weaponFeeder.ConsumeMagazineAmmo(shot);
            return shot;
        }

        public void SetProjectile(WeaponProjectile proj) {
            _projectile = proj;
        }

        /// <summary>
        /// Called when this barrel recieves signal from the container to shoot.
        /// Triggers the OnFireEngaged UnityEvent.
        /// </summary>
        public virtual void ShootEngage() {
            OnFireEngaged.Invoke();
        }
        
        /// <summary>
        /// Called when the barrel recieves signal from the container to stop shooting.
        /// Triggers the OnFireDissengage UnityEvent.
        /// </summary>
        public virtual void ShootDisengage() {
            OnFireDissengage.Invoke();
        }

        /// <summary>
        /// Delayed shot trigger. Used if the barrel is trying to fire a multi shot, and the time between shots is not attainable due to fire rate.
        /// </summary>
        /// <param name="delay">The delay time to wait.</param>
        /// <param name="startTime">The original time the shot was issued. Used for prediction.</param>
        /// <param name="volleyProjectileCount">How many projectiles this volley is firing.</param>
        public IEnumerator DelayedShoot(float delay, float startTime, int volleyProjectileCount) {
            WaitForSeconds timeToWait = new WaitForSeconds(delay);
            yield return timeToWait;

            //Here we also need to retrain the local projectile count requirement so we don't readjust and fire more than requested.
            //Don't scale, as prior shots are included in new projectile count.
            int retrainedProjectileLimit = weaponFeeder.MagazineValidateShoot();

            //Will never return a value lower than a shot is capable of providing (just means the bullet will use ammo without firing), so no lower bounds check needed
            int newProjectileCount = _projectileCount - (volleyProjectileCount - retrainedProjectileLimit);

            // _projectileCount is swapped only for the duration of this shot and then
            // restored to the volley count.
            _projectileCount = newProjectileCount;
            // The elapsed time since the volley was issued is passed on as the prediction offset.
            ShootProjectile(Time.time - startTime);
            _projectileCount = volleyProjectileCount;
        }

        /// <summary>
        /// Fires the barrel, returning how many projectiles were actually spent shooting.
        /// Calls ShootProjectile, and manages correct requirements by the barrel and the WeaponFeeder.
        /// </summary>
        /// <param name="projectileLimit">The requested number of projectiles to use total. See UseMagazineAmmo in the WeaponFeeder class for info on how this system works.</param>
        /// <param name="timeOffset">Time offset, used for prediction.</param>
        public virtual int Shoot(int projectileLimit, float timeOffset = 0f) {
            //This uses slightly odd logic. ShootProjectile has a timeOffset parameter, and the beam class changes internal logic depending on whether it was called when shootEngaged= true or false.
            //This is so that the beam continues firing a little bit after the mouse has been let go. The reason this works is complicated and would take a while to explain.
            int projectilesFired = 0;
            for (int i = 0; i < projectileLimit; i++) {

                // In delayed mode every loop pass starts its own coroutine, each delayed by a
                // further multiFireInterval (0, 1x, 2x ...), and the full limit is reported as
                // fired at once, so the caller consumes the ammo once and the delayed shots don't.
                if (useDelayedMultiFire) { //If the barrel is supposed to manage fire rate extremely harshly (e.g. charged plasma mini gun), spawn a delay shot coroutine shoot
                    StartCoroutine(DelayedShoot((i * multiFireInterval), Time.time, projectileLimit));
                    projectilesFired = projectileLimit;
                } else { //If not, simply shoot all projectiles without delays, and they will use fire rate as normal.
                    ShootProjectile(timeOffset);
                    //And check if we ran out of ammo, leave if so
                    if (weaponFeeder.Magazine != null && weaponFeeder.Magazine.CanFire() <= 0){
                        projectilesFired++;
                        break;
                    }
                    projectilesFired++;
                }
            }
            return projectilesFired; //return how many actually fired, so we can check how many shots to lower the magazine ammo pool by
        }

        /// <summary>
        /// Low level shoot projectile method. Triggers the OnFire event and ticks the projectile.
        /// </summary>
        /// <param name="timeOffset">Time Offset, used for prediction.</param>
        public virtual void ShootProjectile(float timeOffset) {
            OnFire.Invoke();
            // This ticks the single assigned projectile object; it must not be null when the
            // barrel fires.
            ProjectileTick(_projectile, timeOffset);
        }

        public void ProjectileTick(WeaponProjectile proj, float timeOffset) {
            proj.ShootTick(timeOffset);
        }

        /// <summary>
        /// Used to affect the damage type tied to this barrel, and by extension the projectiles it asks to spawn.
        /// </summary>
        /// <param name="modifiedDamageType">The damage type this barrel should have.</param>
        public void SetModifiedDamageType(DamageType modifiedDamageType) {
            this.modifiedDamageType = modifiedDamageType;
        }
    }
}
