/*
 * Weapon control screen driven by terminal toggle messages. Start caches the HUD's descendants and
 * subscribes to the local player's damage-state event and to the weapon-control toggle. A toggle
 * records the active CompositeWeaponModule and activates or deactivates the screen, which raises
 * OnScreenActive and dispatches the zoom toggle. Projectile hits are held as OnTargetDestroyed
 * handlers and reported through OnProjectileHit once those run. Power changes emit module power
 * events, and every frame refreshes the reload indicator.
 */
using SYSALIN.Client.Ship.Modules;
using SYSALIN.Client.Ship.Modules.Mediators;
using SYSALIN.Ship;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using SYSALIN.Game;
using SYSALIN.Space;
using Gameplay.CompositeWeapons;
using UnityEngine.UI;
using UnityEngine;
using UI;
using UnityEngine.EventSystems;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.SceneManagement;
using FMODUnity;
using FMOD.Studio;
using SYSALIN.Network;

namespace SYSALIN.Client.Player.HUD
{
    /// <summary>
    ///     For the sake of time, Weapon HUDs are interchangabile between different weapons.
    /// </summary>
    public partial class HUD_WeaponControlScreen : AbstractControlScreen
    {
        public Action<bool> OnScreenActive;
        public Action<bool> OnWeaponZoomActive;
        public Action<WeaponHitInfo> OnProjectileHit;
        
        public Action OnTargetDestroyed;
        public Action OnProjectileTargetDestroyed;
        public Action OnUpdateHUD;

        [Header("General feedback")]
        [SerializeField]
        public GameObject unpoweredGroup;

        [SerializeField]
        public GameObject[] disableWhenUnpowered;

        public readonly AutoUnsubscribeCollection _listeners = new();

        public readonly WeaponControlReloadStatus _reloadStatusManager = new();

        public CompositeWeaponModule _activeWeaponModule = null;

        /// <summary>
        ///     Holds all child transforms of the HUD, gathered at runtime.
        /// </summary>
        public IEnumerable<Transform> _hudChildren;

        public CompositeWeaponModule ActiveWeaponModule
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _activeWeaponModule;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            // GetComponentsInChildren runs now and skips inactive objects, so the set is fixed to
            // the descendants, at any depth, that are active at Start. The Where only drops this
            // transform. ToggleHudElements needs Start to have run.
            _hudChildren = transform.GetComponentsInChildren<Transform>().Where(item => item != transform);
            // Here the damage-state event of the local player's networked fates is what drives
            // OnWeaponZoom.
            _listeners.SubscribeTo<bool>(ref BetterPlayerControl.GetNetworkedFates.CriticalDamageEvent.OnDamageState, OnWeaponZoom);
            _listeners.Add(MessageController.WeaponControlToggle.Subscribe(OnWeaponControlToggle));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnWeaponZoom(bool isZooming)
        {
            ToolTipPopup.Instance.Hide();
            OnWeaponZoomActive?.Invoke(isZooming);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToggleHudElements(bool enable)
        {
            foreach (var child in _hudChildren)
                child.gameObject.SetActive(enable);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDestroy()
        {
            _listeners.UnsubscribeAll();
            // Stops any magazine fill coroutines still running when the screen goes away.
            _reloadStatusManager.StopAllMagazineFillCoroutine();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
        {
            _reloadStatusManager.UpdateReloadIndicator();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ActivateScreen(bool active)
        {
            base.ActivateScreen(active);

            OnScreenActive?.Invoke(active);

            // After the activity events, the local player's networked entity is given the weapon
            // slot's zoom state and its ToggleZoom for a single dispatch.
            BetterPlayerControl.NetObject.Entity.TDispatch_SingleCall<bool>(BetterPlayerControl.MyPlayer._weaponSlot.IsZoomedIn, BetterPlayerControl.MyPlayer._weaponSlot.ToggleZoom);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnWeaponProjectileHit(WeaponHitInfo hitInfo)
        {
            // Each hit adds a handler rather than replacing one. When OnTargetDestroyed runs, the
            // projectile's speed is added to Damage (nothing when there is no projectile),
            // OnProjectileHit fires, and OnProjectileHit is then cleared so its subscribers
            // receive one report. Example: Damage 10 from a projectile moving at 25 becomes 35.
            // The hit sound plays at once, not on destruction.
            OnTargetDestroyed += () =>
            {
                hitInfo.Damage = hitInfo.Damage + (hitInfo.Projectile?.Rigidbody.velocity.magnitude ?? default);
                OnProjectileHit?.Invoke(hitInfo);
                OnProjectileHit = default;
            };
            HitSpacecraftSFX.PlayHitSpaceCraftSFX(hitInfo);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnWeaponProjectileDestroyedObject(OrbitObject damageSource, IDamageable damageable)
        {
            // A pending OnProjectileTargetDestroyed replaces OnTargetDestroyed outright, dropping
            // handlers added by hits. It is then cleared so it moves only once.
            if (OnProjectileTargetDestroyed != default)
            {
                OnTargetDestroyed = OnProjectileTargetDestroyed;
                OnProjectileTargetDestroyed = default;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnMissileDestroyedObject(OrbitObject damageSource, IDamageable damageable)
        {
            // This runs only when the local weapon slot holds no weapon. Unlike the projectile
            // path, it moves the pending handler even when that handler is null, which leaves
            // OnTargetDestroyed empty.
            if(BetterPlayerControl.MyPlayer._weaponSlot.Weapon == null)
            {
                OnTargetDestroyed = OnProjectileTargetDestroyed;
                OnProjectileTargetDestroyed = null;
            }
        }

        /// <summary>
        ///     Upon weapon toggling via Terminals, this will be called (COs)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnWeaponControlToggle(CompositeWeaponModule weaponModule, bool toggle)
        {
            // A switch-off for a module other than the active one is ignored, so the screen stays
            // open. Example: with A active, (B, false) returns here; (A, false) clears the module
            // and deactivates; (B, true) switches to B and activates.
            if (_activeWeaponModule != weaponModule && toggle == false)
            {
                return;
            }

            _activeWeaponModule = toggle ? weaponModule : null;
            ActivateScreen(toggle);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPowerStateChange(bool isOn)
        {
            // The module converts to bool through Unity's object test, so feedback is emitted only
            // while a live module is active.
            UpdatePowerStateFeedback(isOn, ActiveWeaponModule);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdatePowerStateFeedback(bool isPowered, bool playSounds)
        {
            // When no feedback is wanted nothing is emitted. Otherwise power-off and power-on each
            // go to their own event method.
            if (!playSounds)
            {
                return;
            }
            if (!isPowered)
            {
                PlayPowerTurnedOff();
            }
            else
            {
                PlayPowerTurnedOn();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BulletMagazine GetBulletMagazine()
        {
            return GetComponent<BulletMagazine>();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BatteryMagazine GetBatteryMagazine()
        {
            return GetComponent<BatteryMagazine>();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ISocketedWeaponMagazine GetSocketMagazine()
        {
            // Prefers a BulletMagazine on this GameObject and falls back to a BatteryMagazine.
            // With neither present, the result of the BatteryMagazine lookup is returned.
            var bulletMagazine = GetComponent<BulletMagazine>();
            if (bulletMagazine)
            {
                return bulletMagazine;
            }
            return GetComponent<BatteryMagazine>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PlayPowerTurnedOn()
        {
            TigerForge.EventManager.EmitEvent("Ship_Module_PowerOn");
            // The power event is followed by a second event that carries this GameObject's name as
            // the module power type.
            TigerForge.EventManager.EmitEventData("Ship_Module_PowerType", this.name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PlayPowerTurnedOff()
        {
            TigerForge.EventManager.EmitEvent("Ship_Module_PowerOff");
            TigerForge.EventManager.EmitEventData("Ship_Module_PowerType", this.name);
        }
    }
}
