/*
 * Ability that seats the character in a turret chair and drives the chair's weapons. On start it
 * pins the character to the chair's pivot; only the owner of the character's PhotonView (or an
 * offline player) then sets up the crosshair, takes the chair and leaves the helm, while other
 * clients keep a kinematic copy. Each update the owner writes the turret's operating state into
 * the network transform monitor, and remote copies read it back from a snapshot to start or stop
 * the weapon locally. Fire, alternate fire, tertiary and scroll handlers are bound through
 * EnableInput to the assigned player's input actions. The chair's connect, debounce, disconnect
 * and freed events are subscribed in Awake and removed on destroy.
 */
using System;
using SYSALIN.Client.Ship;
using SYSALIN.Game.Player;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Input;
using SYSALIN.Network;
using SYSALIN.Space;
using SYSALIN.Space.SpaceObjects;
using SYSALIN.Ship.Modules.Weapons.SpacecraftTurrets;
using SYSALIN.Game.SpaceObjects;
using Gameplay.Tags;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Character.Abilities;
using Photon.Pun;
using Photon.Realtime;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Serialization;

    [DefaultStartType(Ability.AbilityStartType.Manual)]
    [DefaultStopType(Ability.AbilityStopType.Manual)]
    public partial class ControllingTurret : Ability, IRequiresActivationSource, ISyncFixedUpdateAbility, IExtendedStartSyncAbility
    {
        [SerializeField] public InputActionReference primaryAction;
        [SerializeField]  public InputActionReference secondaryAction;
        [SerializeField]  public InputActionReference tertiaryAction;
        [SerializeField]  public InputActionReference scrollAction;
        /// <summary>
        /// True when this client owns the character's PhotonView or is not in a Photon room;
        /// recomputed on every start and stop and used to split owner and remote behaviour.
        /// </summary>
        [SerializeField]  public bool allowTurretInput;
        [SerializeField]  public CsTag wreckWeaponTag;

        public TurretChair turretChair;
        public LocalPlayer localPlayer;
        public CustomPunCharacterTransformMonitor _networkTransformMonitor;
        public AutoUnsubscribeCollection _listeners = new AutoUnsubscribeCollection();
        public object[] startData;
        
        public InputActionReferences InputActionReferences =>null;
        public bool AllowTurretInput { get => allowTurretInput; set => allowTurretInput = value; }
        public override bool IsConcurrent => true;
        public override bool SyncAbilityState => SyncType != SyncAbilityType.NeverSync;
        public IAbilityActivator AbilityActivator { get => MainAbilityActivator; set => MainAbilityActivator = value; }
        public TurretChair TurretChair => turretChair;
        public object[] StartData { get => startData; set => startData = value; }


        public override void Awake()
        {
            base.Awake();
            localPlayer = (LocalPlayer)CgGame.Player;
            _networkTransformMonitor = m_Character.GetComponent<CustomPunCharacterTransformMonitor>();
            _listeners.Register(CgServer.InCharacterSelect, () => {
                m_CharacterLocomotion.TryStopAbility(this);
            });
            turretChair.OnPlayerConnected += TurretChair_OnPlayerConnected;
            // Debounce and disconnect share one handler, so both end the connection the same way.
            turretChair.OnPlayerDebounced += TurretChair_OnPlayerDisconnected;
            turretChair.OnPlayerDisconnected += TurretChair_OnPlayerDisconnected;
            
            // ChairFreed is raised for every chair, so OnChairFreed filters by its own chair; the
            // removal goes into _listeners and runs on Dispose, while the chair's own events are
            // removed explicitly in OnDestroy.
            ChairBase.ChairFreed += OnChairFreed;
            _listeners.Add(() => ChairBase.ChairFreed -= OnChairFreed);
        }
        public override void OnDestroy()
        {
            turretChair.OnPlayerConnected -= TurretChair_OnPlayerConnected;
            turretChair.OnPlayerDebounced -= TurretChair_OnPlayerDisconnected;
            turretChair.OnPlayerDisconnected -= TurretChair_OnPlayerDisconnected;
            _listeners.Dispose();
        }
        
        public override void TrueUpdate()
        {
            // The owner returns here without calling UpdateRotation or the base update; only
            // remote copies rotate in TrueUpdate.
            if (allowTurretInput) return;
            UpdateRotation();
            base.TrueUpdate();
        }
        
        
        public override void AbilityStarted()
        {
            // These steps run for owner and remote alike: movement is turned off, the body made
            // kinematic and one FixedUpdate forced before the character is placed on the chair
            // pivot.
            m_CharacterLocomotion.EnableMovement(false); 
            allowTurretInput = 
                (PhotonView.Get(m_Character).HasCachedOwnership() || !PhotonNetwork.InRoom);
            m_CharacterLocomotion.ForceRootMotionPosition = true;
            // Only the owner marks the mount as attached.
            turretChair.GetComponentInParent<Mount>().IsAttached = allowTurretInput;
            //sort out drones and turret issues
            m_Character.Rigidbody.isKinematic = true; //we did it just to get turret to stay in the pivot on x axis;
            m_CharacterLocomotion.FixedUpdate();
            m_Character.transform.position = turretChair.Pivot.transform.position;
            allowTurretInput = (PhotonView.Get(m_Character).HasCachedOwnership() || !PhotonNetwork.InRoom);
            Vector3 euler = turretChair
                .pivotedWeapons.Turret.transform.root
                .GetComponentInChildren<PlayerIgnoreSkinnedMeshAnimatorIK>()
                .RestingAndeningTransform.rotation.eulerAngles;
            // Pitch and roll come from the resting transform of the weapon's IK component, while
            // yaw is taken from the character's parent, so the seated character faces along the
            // ship.
            euler.y = m_Character.transform.parent.rotation.eulerAngles.y;
            m_Character.transform.rotation = Quaternion.Euler(euler);
            m_CharacterLocomotion.ForceRootMotionPosition = false;
            m_CharacterLocomotion.EnableMovement(false);
            // Remote copies stop here with a kinematic body; everything below belongs to the
            // owning client.
            if (!allowTurretInput)
            { 
                m_Character.Rigidbody.isKinematic = true;
                return;
            }

            startData = IUseStartData.NextStart();
            EventManager.Dispatch(FirstTimeUseCompleteTask.Id, FirstTimeUseTaskCompleteType.TurretEnter);

            var turret = turretChair.turret;
            if (!turret) turret = turretChair.turret.PitchPart;
            PointerCrosshairUIController.instance.Setup(turret, () =>
            {
                // The crosshair condition is false while the player's ship is an NPC or mission
                // craft, and true otherwise.
                if (localPlayer.AttachedSpacecraft is NPCSpaceCraft ||
                    localPlayer.AttachedSpacecraft is MissionSpaceCraft
                ) return false;
                return true;
            }, InputActionReferences.Get(primaryAction));
            // The ship's interact ability is stopped once the player is seated.
            m_CharacterLocomotion.TryStopAbility(localPlayer.AttachedSpacecraft.Interact);

            // Piloting and gunning are not held at once: when the local player is the non-infantry
            // helm operator, the helm ability is stopped.
            if (!localPlayer.AttachedSpacecraft.helmOperators.IsInfantry &&
                localPlayer.AttachedSpacecraft.helmOperators.Me)
            {
                Ability ability =  localPlayer.AttachedSpacecraft.Get<ControllingHelm>();
                m_CharacterLocomotion.TryStopAbility(ability,true,false);
            }
            ArcadeInteract.setGunnerStation(true);
            turretChair.duplicatedGunner.gameObject.SetActive(true);
            // The chair records the player's ship as its controller; AbilityStopped assigns null
            // to release it.
            turretChair.AssignControllingPlayer(localPlayer.AttachedSpacecraft);

            AssistManager.InvokeUpdateAssists(Time.time);
            
            startData = IUseStartData.NextStart();
        }
        
        
        public override void AbilityStopped(bool force)
        {
            m_CharacterLocomotion.ForceRootMotionPosition = false;
            // Movement is restored before the ownership split, so remote copies regain movement
            // too.
            m_CharacterLocomotion.EnableMovement(true);
            allowTurretInput = 
                (PhotonView.Get(m_Character).HasCachedOwnership() || !PhotonNetwork.InRoom);

            if (!allowTurretInput)
            { 
                // Remote copies only release the kinematic body and end here; the chair, crosshair
                // and gunner state are left to the owner.
                m_Character.Rigidbody.isKinematic = false; 
                base.AbilityStopped(force);
                return;
            }
            
            EventManager.Dispatch(FirstTimeUseCompleteTask.Id, FirstTimeUseTaskCompleteType.TurretExit);
            AssistManager.InvokeUpdateAssists(Time.time);
            // The chair is teleported to its own position and rotation before it is released.
            turretChair.Teleport(turretChair.transform.position, 
                turretChair.transform.rotation);
            turretChair.AssignControllingPlayer(null);
            PointerCrosshairUIController.instance.TearDown();

            startData = IUseStartData.NextStart();

            ArcadeInteract.setGunnerStation(false);
            turretChair.duplicatedGunner.gameObject.SetActive(false);

            // Leaving the turret also clears the local player's helm operator flag.
            localPlayer.AttachedSpacecraft.helmOperators.Me = false;
            
            m_Character.Rigidbody.isKinematic = false;
            base.AbilityStopped(force);
        }

        public void OnChairFreed(ChairBase chair)
        {
            // Ignores other chairs, and stops only if this chair was assigned to the local user.
            if (chair != turretChair) return;
            if (turretChair.AssignedPlayer != null && turretChair.AssignedPlayer.UserId ==
                CgServer.TryGetLocalUserId)
            {
                FigurehandrailInteractionController.instance.commands.SitStand.SetActive(false);
                m_CharacterLocomotion.TryStopAbility(this);
            }
        }

        // Ability can only start if the chair is free
        public override bool CanStartAbility()
        {
            // A chair that already has an assigned player cannot be taken.
            return turretChair.AssignedPlayer == null;
        }

        // Ability can stop if user is authorized
        public override bool CanStopAbility(bool force)
        {
            // Only the owning client, while the chair is still assigned to the local user, may
            // stop the ability.
            return allowTurretInput && turretChair.AssignedPlayer != null &&
                  (turretChair.AssignedPlayer.UserId == CgServer.TryGetLocalUserId);
        }

        public void RemoteUpdateRotation()
        {
            //we never want to run it on our ctrl in remote update or will do it twice
            if (m_Character.IsLocalPlayer()) return;
            // Rotation and visuals wait until m_NextAllowedStartTime is reached.
            if (Time.time >= m_NextAllowedStartTime) {
                UpdateRotation();

                // Fire weapons simulates mouse and keyboard events, so needs these run after looktransform updates first.
                if (m_Character.IsAlive()) {
                    UnityEngine.Profiling.Profiler.BeginSample("Turret ability update");
                    turretChair.turret.UpdateVisualPosition(Time.deltaTime);
                    UnityEngine.Profiling.Profiler.EndSample();
                }
            }
        }

        // Update the position for remote players
        public void RemoteUpdatePosition()
        {
            //we never want to run it on our ctrl in remote update or will do it twice
            if (m_Character.GetDynamicCharacterLocomotion().IsLocalPlayer()) return;
            // Skipped on the local player, whose own UpdatePosition already runs it.
            if (Time.time >= m_NextAllowedStartTime) {
                UpdatePosition();
            }
        }

        public override void UpdatePosition()
        {
            // Without a local player the ability stops itself.
            if (!localPlayer) { StopAbility();return;}
            if (!allowTurretInput) {
                _networkTransformMonitor.ContinueReadFiredTrigger = true;
                
                // Remote copies read the trigger state from the monitor snapshot at the current
                // Photon time in milliseconds; 12.3456 s becomes 12345 after truncation. A set
                // trigger runs the weapon and a clear one stops it.
                var snapShot = _networkTransformMonitor.GetSnapshotAt((int)(PhotonNetwork.Time * 1000));
                if (snapShot.Item1.FiredTrigger)
                {
                    turretChair.turret.WeaponOperation();
                }
                else
                {
                    turretChair.turret.StopOperation();
                }
            }
            else if (allowTurretInput && PhotonNetwork.InRoom) {
                // The owner in a room publishes the turret's operating flag for others to read;
                // offline, neither branch runs.
                _networkTransformMonitor.ContinueReadFiredTrigger = false;
                _networkTransformMonitor.FiredTrigger= turretChair.turret.operating;
            }

            if (Time.time >= m_NextAllowedStartTime) {
                UpdateRotation();

                // Fire weapons simulates mouse and keyboard events, so needs these run after looktransform updates first.
                if (m_Character.IsAlive()) {
                    UnityEngine.Profiling.Profiler.BeginSample("Turret ability update");
                    turretChair.turret.UpdateVisualPosition(Time.deltaTime);
                    UnityEngine.Profiling.Profiler.EndSample();
                }
            }
            
            // The look position is updated every call, also before m_NextAllowedStartTime.
            turretChair.UpdateLookPosition();
        }
        
        // Rotate the visual object to match the rotation of the turret.
        public override void UpdateRotation()
        {
            // Also skipped without a local player, which UpdatePosition treats as a reason to
            // stop.
            if (!localPlayer) { return;}
            if (turretChair != null) {
                turretChair.UpdateRotation();
            }
        }

        
        #region Input Update

       public void  StartPrimary(InputAction.CallbackContext input)
       {
           turretChair.turret.WeaponOperation();
           // The weapon behaviour's firing flag is copied from the turret's operating state after
           // the operation call, so visuals follow what the turret actually did.
           if (turretChair.pivotedWeapons)
           {
               WeaponsPack.WeaponBehaviour behaviour = turretChair.pivotedWeapons.Turret
                   .GetComponentInChildren<WeaponsPack.WeaponBehaviour>();
               behaviour._isFiring = turretChair.pivotedWeapons.turret.operating;
           }

           // The first-use fire task is counted only on the owning or offline client.
           if (PhotonView.Get(m_Character).HasCachedOwnership() || !PhotonNetwork.InRoom)
           {
               EventManager.Dispatch(FirstTimeUseCompleteTask.Id, FirstTimeUseTaskCompleteType.FireTurret);
           }
       }

       public void StopPrimary(InputAction.CallbackContext input)
       {
           turretChair.turret.StopOperation();
           if (turretChair.pivotedWeapons)
           {
               WeaponsPack.WeaponBehaviour behaviour = turretChair.pivotedWeapons.Turret
                   .GetComponentInChildren<WeaponsPack.WeaponBehaviour>();
               behaviour._isFiring = turretChair.pivotedWeapons.turret.operating;
           }
       }

       public void StartSecondary(InputAction.CallbackContext input) {
           // Only rocket launchers and mine layers have a secondary mode; any other turret type
           // ignores the key.
           switch (turretChair.turret) {
               case PlayerRocketLauncher rocketLauncher:
                   rocketLauncher.Toggle(true);
                   break;
               case PlayerMineLayer mineLayer:
                   mineLayer.Toggle(true);
                   break;
           }
       }

       public void StopSecondary(InputAction.CallbackContext input) {
           switch (turretChair.turret) {
               case PlayerRocketLauncher rocketLauncher:
                   rocketLauncher.Toggle(false);
                   break;
               case PlayerMineLayer mineLayer:
                   mineLayer.Toggle(false);
                   break;
           }
       }

       public void StartTertiary(InputAction.CallbackContext input)
       {
           // Tertiary fire drives every pivoted weapon under the chair, not only the chair's main
           // turret.
           var pivotedWeapons = turretChair.GetComponentsInChildren<PivotedWeapons>();
           for (int i = 0; i < pivotedWeapons.Length; i++)
           {
               PivotedWeapons pw = pivotedWeapons[i];
               pw.turret.WeaponOperation();
   
               WeaponsPack.WeaponBehaviour behaviour = pw.Turret.GetComponentInChildren<WeaponsPack.WeaponBehaviour>();
               behaviour._isFiring = pw.turret.operating;
           }

       }

       public void StopTertiary(InputAction.CallbackContext input)
       {
           var pivotedWeapons = turretChair.GetComponentsInChildren<PivotedWeapons>();
           for (int i = 0; i < pivotedWeapons.Length; i++)
           {
               PivotedWeapons pw = pivotedWeapons[i];
               pw.turret.StopOperation();
   
               WeaponsPack.WeaponBehaviour behaviour = pw.Turret.GetComponentInChildren<WeaponsPack.WeaponBehaviour>();
               behaviour._isFiring = pw.turret.operating;
           }
       }

       public void TogglePivot(InputAction.CallbackContext input) {
           turretChair.TogglePivot();
       }
       
       // Subscribes to the input events.
       public void EnableInput() {
           // Bound to the assigned player's actions, so it needs AssignedPlayer set; DisableInput
           // must run while the same player is assigned to remove these handlers.
           turretChair.AssignedPlayer.InputActionReferences.Fire.action.performed += StartPrimary;
           turretChair.AssignedPlayer.InputActionReferences.Fire.action.canceled += StopPrimary;
           
           turretChair.AssignedPlayer.InputActionReferences.AlternateFire.action.performed += StartSecondary;
           turretChair.AssignedPlayer.InputActionReferences.AlternateFire.action.canceled += StopSecondary;
           
           turretChair.AssignedPlayer.InputActionReferences.ScrollWheel.action.performed += TogglePivot;
           
           turretChair.AssignedPlayer.InputActionReferences.Tertiary.action.performed += StartTertiary;
           turretChair.AssignedPlayer.InputActionReferences.Tertiary.action.canceled += StopTertiary;
       }

       // Clears the subscription to the input events.
       public void DisableInput() {
           // Removes exactly the handlers added by EnableInput.
           turretChair.AssignedPlayer.InputActionReferences.Fire.action.performed -= StartPrimary;
           turretChair.AssignedPlayer.InputActionReferences.Fire.action.canceled -= StopPrimary;
           
           turretChair.AssignedPlayer.InputActionReferences.AlternateFire.action.performed -= StartSecondary;
           turretChair.AssignedPlayer.InputActionReferences.AlternateFire.action.canceled -= StopSecondary;
           
           turretChair.AssignedPlayer.InputActionReferences.ScrollWheel.action.performed -= TogglePivot;
           
           turretChair.AssignedPlayer.InputActionReferences.Tertiary.action.performed -= StartTertiary;
           turretChair.AssignedPlayer.InputActionReferences.Tertiary.action.canceled -= StopTertiary;
       }

       public void SendAnalytics()
       {
           void SendWeaponUsed(string type)
           {
               Analytics.GameManagerAnalytics.Instance.logisticsWeaponShipSubmit(
                   type,
                   localPlayer.AttachedSpacecraft.Model.ModelId,
                   "turret");
           }
           // A rocket launcher reports "rocket" when its rocket mode is active and "torpedo"
           // otherwise; mine layers report "mine" and other turrets send nothing.
           if (turretChair.turret is PlayerRocketLauncher rocketLauncher) {
               if (rocketLauncher.IsRocketLauncherActive)
               {
                   SendWeaponUsed("rocket");
               }
               else
               {
                   SendWeaponUsed("torpedo");
               }
           }
           else if (turretChair.turret is PlayerMineLayer)
           {
               SendWeaponUsed("mine");
           }
       }
       
       #endregion
    }
