/*
 * Fills an ObjectMarkerData from one OrbitObject and keeps it in sync. Initialize creates the
 * event variables, subscribes to the object's stealth, health, shield, proximity and lock events,
 * and derives the name, icon and marker type from the object's components. Later it sets
 * aggression, lock-on styling and the hit point ceiling. The event handlers then push each change
 * into the marker's variables and into Ve. Dispose calls UnsubscribeEvents, which removes those
 * handlers through the delegates stored in fields, before the base class disposes the variables.
 */
using SYSALIN.Game.Player;
using SYSALIN.Objects;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Scanning;
using SYSALIN.Space;
using System;
using Gameplay.Tags;
using VFX.Stealth;
using System.Runtime.CompilerServices;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Input;
using SYSALIN.Ship.Modules.Weapons.SpacecraftTurrets;
using SYSALIN.Ship.Object;
using SYSALIN.Ship.TargetLocking;
using UnityEngine;
using UnityEngine.Localization;
using SYSALIN.Game;
using SYSALIN.Network;
using System.Linq;

namespace UI.ObjectMarker
{
    public partial class OrbitObjectMarker : ObjectMarkerData
    {
        /// <summary>
        /// Turned on in Initialize for objects that are not exactly SpaceCraft or SpaceCraftEVA and
        /// not defects. The lock status listener then sets it from LockedOn.
        /// </summary>
        public bool ShowLockOnStyles;
        public OrbitObject AssociatedOrbitObject;
        /// <summary>
        /// Set by HandleScanning once a scan component has been found.
        /// </summary>
        public ScanComponent scanComponent;
        /// <summary>
        /// Fetched in SubscribeEvents. It is null when the object has no stealth effect among its
        /// children.
        /// </summary>
        public OrbitObjectStealthEffect stealthEffect;
        /// <summary>
        /// Stored so the same delegate can be added to and removed from both activation events.
        /// </summary>
        private Action<bool> _onActiveChanged;
        private UnityEngine.Events.UnityAction<TargetLockState> _onLockStatusChanged;

        /// <summary>
        /// Runs the setup in a fixed order. The variables are created first, because every later
        /// step writes to them. Enabled is created in SubscribeEvents. The marker type must be
        /// known before UpdateAggression, which reads the Defect flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize(OrbitObject obj)
        {
            AssociatedOrbitObject = obj;
            // Each variable starts at zero, false, empty or null and is created together with a
            // setter taken from Ve.
            Level = new EventVariable<int>(0, Ve.Level.Set);
            MaxHp = new EventVariable<float>(0, Ve.MaxHp.Set);
            HitPoints = new EventVariable<float>(0, Ve.CurrentHp.Set);
            Distance = new EventVariable<float>(0);
            DistanceLabel = new EventVariable<string>("", Ve.DistanceLabel.Set);
            ShowHealthBar = new EventVariable<bool>(false, Ve.HealthVE.HealthBar.SetVisible);
            Invulnerable = new EventVariable<bool>(false, Ve.HealthVE.Shield.SetVisible);
            MaxShieldEnergy = new EventVariable<float>(0, Ve.HealthVE.Shield.SetMaxEnergy);
            ShieldEnergy = new EventVariable<float>(0, Ve.HealthVE.Shield.SetEnergy);
            Icon = new EventVariable<Sprite>(null, Ve.Icon.SetIcon);
            // Scanned has no setter attached. OnScanned sets it to true.
            Scanned = new EventVariable<bool>(false);

            SubscribeEvents();

            // A spacecraft gets the SpaceCraft type and its shield values here.
            // DetermineMarkerType may still change the type below.
            if (AssociatedOrbitObject is SpaceCraft spaceCraft)
            {
                SubscribeSpaceCraftEvents(spaceCraft);

                HandleSpaceCraftSpecifics(spaceCraft);
            }
                
            // An optional color override component recolors the icon.
            if (AssociatedOrbitObject.TryGetComponent(out ColorMarkerOverride colors))
                Ve.Icon.SetColor(colors);

            if (AssociatedOrbitObject.TryGetComponent(out ScanComponent _))
                HandleScanning(AssociatedOrbitObject);

            SetInitialIconAndText();

            DetermineMarkerType(obj);
            
            UpdateAggression();
            // GetType compares exact types, so a subclass of SpaceCraft still counts as different
            // and gets the lock-on styles.
            ShowLockOnStyles |= obj.GetType() != typeof(SpaceCraft) && obj.GetType() != typeof(SpaceCraftEVA) && !MarkerType.HasFlag(EMarkerType.Defect);
            
            HandleStats(AssociatedOrbitObject);
            
            // Runs after the shields and stats are set, and sets the initial distance and health
            // bar state.
            UpdateMaxHP();

            //reset Ve to match MarkerVisibilityConfig stored in the repository
            if (Ve != null)
            {
                ObjectMarkerRepository.Instance.GetProvider<MarkerBuilder.MarkerBuilder>().UpdateMarkerVEVisuals(Ve);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SubscribeEvents()
        {
            // Each subscription here has a matching removal in UnsubscribeEvents.
            AssociatedOrbitObject.IsInStealth.OnChanged += ChangeStealth;
            AssociatedOrbitObject.Marking.OnChanged += Relocalize;

            // The starting value comes from embodiment alone. Later activation changes combine
            // embodiment and IsActive.
            Enabled = new EventVariable<bool>(AssociatedOrbitObject.embodiment, Ve.TargetDestroyed.Set);
            // Kept in a field so UnsubscribeEvents removes the same delegate.
            _onActiveChanged = OnActiveChanged;
            AssociatedOrbitObject.OnEmbodimentChange += _onActiveChanged;
            AssociatedOrbitObject.OnActivationChange += _onActiveChanged;
            void OnActiveChanged(bool _) => Enabled.Value = AssociatedOrbitObject.embodiment && AssociatedOrbitObject.IsActive;

            // When the object is destroyed the marker disposes itself, which also unsubscribes
            // these handlers.
            AssociatedOrbitObject.OnDestroyed += Dispose;

            AssociatedOrbitObject.HitPointsChanged += UpdateHealth;
            
            AssociatedOrbitObject.OnShieldsRechargeChangeApprox += ChangeMaxShield;
            AssociatedOrbitObject.OnShieldEnergyChangeApprox += UpdateShield;
            AssociatedOrbitObject.OnInvulnerabilityChange += ChangeInvulnerability;
            AssociatedOrbitObject.OnEnterProximity += UpdateDistance;
            AssociatedOrbitObject.OnExitProximity += TryHideHealthBar;
            AssociatedOrbitObject.OnModifiersChanged += UpdateMaxHP;

            stealthEffect = AssociatedOrbitObject.GetComponentInChildren<OrbitObjectStealthEffect>();
            if (stealthEffect != null)
                stealthEffect.OnStealthStateChanged += ChangeStealth;

            // When the object has its own Level, it replaces the variable created in Initialize,
            // and the binding is pointed at it.
            if (AssociatedOrbitObject.Level != null)
            {
                Level = AssociatedOrbitObject.Level;
                Ve.Level.SetBindingByRef(ref Level);
            }
            
            AssociatedOrbitObject.Damage.OnChange += UpdateIcon;

            // Only objects that have a target lock get the lock listeners and the TargetLock
            // reference.
            if (AssociatedOrbitObject.TryGetComponent(out TargetLockingNetworkedAddition addition) && addition.TargetLocking.TargetLock != null)
            {
                UpdateLockEmpowering(AssociatedOrbitObject.GetComponentInChildren<Helm>());
                
                TargetLock = addition.TargetLocking.TargetLock;
                TargetLock.OnStatusChange.AddListener(Ve.LockOnStatusChanged);
                // Kept in a field so UnsubscribeEvents removes it along with the Ve listener.
                _onLockStatusChanged = (status) =>
                {
                    // On every lock status change, the bar is shown or hidden to match
                    // ShowHealthBarCondition, and the lock-on styling follows LockedOn.
                    ShowHealthBarCondition.OnTrueOrFalse(() => ShowHealthBar.Value = true, () => ShowHealthBar.Value = false);
                    ShowLockOnStyles = LockedOn;
                    Ve.TargetLockChanged(status);
                };
                TargetLock.OnStatusChange.AddListener(_onLockStatusChanged);
            }

            if (AssociatedOrbitObject.TryGetComponent(out QuestAffiliated quest))
            { 
                // Only an active quest marks the object. It becomes Elite and gets the Quest type
                // and the Quest affiliation.
                if (quest.Quest != null && 
                    !quest.Quest.Status.inactive)
                {
                    quest.Quest.Status.Changed += (_, _) => Ve.Update(); 
                    MarkerModifiers |= EMarkerModifiers.Elite;
                    MarkerType = EMarkerType.Quest;
                    Affiliation = EAffiliation.Quest;
                }
            }
            
            // The effect is fetched again so that a marker created while the object is already in
            // stealth starts in the right hidden state.
            stealthEffect = AssociatedOrbitObject.GetComponentInChildren<OrbitObjectStealthEffect>();
            if (stealthEffect != null && stealthEffect.IsDestroyed == false)
                ChangeStealth(stealthEffect.IsTrulyActive);

            // Tombstones get an extra icon class.
            if (AssociatedOrbitObject is Tombstone)
                Ve.Icon.AddModifierClass("icon--tombstone");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SubscribeSpaceCraftEvents(SpaceCraft spaceCraft)
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnsubscribeSpaceCraftEvents(SpaceCraft spaceCraft)
        {
        }

        /// <summary>
        /// Sets Level from scan data. A level taken from the scan window is applied after the
        /// player's own scan meta and takes precedence over later flag changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleScanning(OrbitObject obj)
        {
            if (!obj.TryGetComponent(out ScanComponent scan))
                return;

            scanComponent = scan;

            if (scan.PlayerHasMeta(ScanFlags.Level, out var experience))
            {
                // The stored meta is experience, which is turned into a level before being
                // assigned.
                var lvl = LevelCalculator.GetLevelByNeededExperience(experience);
                Level.Value = lvl;
            }

            // Any change to the scan flags marks the marker as scanned and runs OnFlagChange.
            scan.ScanFlagsChanged += OnScanned;
            scan.ScanFlagsChanged += (_, flags) => OnFlagChange(flags);
            if (scan.ModuleDesiredFlags.HasValue)
                scan.ModuleDesiredFlags.OnChanged += OnFlagChange;
            scan.ScanWindow.OnChanged += OnScanWindowChange;

            if (scan.ScanWindow.Value.HasValue && scan.ScanWindow.Value.Value.Flags.HasFlag(ScanFlags.Level) &&
                scan.ScanWindow.Value.Value.TryGetMeta(ScanFlags.Level, out var windowExperience))
            {
                Level.Value = LevelCalculator.GetLevelByNeededExperience(windowExperience);
            }

            // Leaves Level alone when no level meta exists, or when the scan window already
            // carries a level.
            [MethodImpl(MethodImplOptions.NoInlining)]
            void OnFlagChange(ScanFlags _)
            {
                var experience = scan.GetMetaValue(ScanFlags.Level);

                if (experience == null || 
                    scan.ScanWindow.Value.HasValue && 
                    scan.ScanWindow.Value.Value.Flags.HasFlag(ScanFlags.Level) &&
                    scan.ScanWindow.Value.Value.TryGetMeta(ScanFlags.Level, out var _)
                    ) 
                    return;
                
                // The meta value is cast to int and written to Level unchanged.
                Level.Value = (int)experience;
            }
        }


        /// <summary>
        /// Copies the ability channel time and direction from the Stats component, if there is one.
        /// A missing value leaves the field at its default.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleStats(OrbitObject obj)
        {
            if (!obj.TryGetComponent(out Stats stats)) 
                return;

            if (stats.AdditionalValues.TryGetValue(Stats.AdditionalValue.AbilityChannelTimeMS, out var channelTime))
            {
                AbilityChannelTimeMS = (long)channelTime;
            }

            if (stats.AdditionalValues.TryGetValue(Stats.AdditionalValue.AbilityDirectionInverted, out var directionInverted))
            {
                // Only a value of exactly 1 counts as inverted.
                AbilityDirectionInverted = directionInverted == 1;
            }
        }

        /// <summary>
        /// Works in layers. An active ObjectMarkerOverride sets the type. Unless OverridesSet
        /// reports otherwise, the object's class and components then choose it. Finally, tombstones
        /// and ejected wrecks are always forced to Ability | Player.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DetermineMarkerType(OrbitObject obj)
        {
            if (obj.TryGetComponent(out ObjectMarkerOverride markerOverride))
            {
                if (markerOverride._override)
                {
                    MarkerType = markerOverride.MarkerType;
                }
            }

            if (!OverridesSet())
            {
                // Compares exact types, so only a plain WreckModule matches here. Subclasses fall
                // through to the switch below.
                if (obj.GetType()==typeof(WreckModule))
                    MarkerType = EMarkerType.Structure;
                else if (obj.TryGetComponent(out VisibleOnMarkerVE visibleOnMarkerVE) && 
                         visibleOnMarkerVE.MarkerTypeIsStructure)
                    MarkerType = EMarkerType.Structure;
                else
                    switch (obj)
                    {
                        // Cases are tested in order, so an object that fits more than one case
                        // gets the first one listed.
                        case Gate:
                        case Artifact<Gameplay.Location.Location>:
                        case Artifact<StarSystem>:
                        case OrbitObject when obj.TryGetComponent(out Gameplay.Location.Location _):
                        case InteractableProp:
                        case RefuelStation:
                        case Shop:
                        case MiningNode:
                        case ContainerProp:
                        case Wormhole:
                            MarkerType = EMarkerType.Structure;
                            break;
                        case InteractableCarryProp:
                            MarkerType = EMarkerType.Item;
                            break;
                        // A drone that is also a weapon projectile skips this case and is matched
                        // by the later cases.
                        case IDrone when !obj.TryGetComponent(out Gameplay.CompositeWeapons.WeaponProjectile _):
                            MarkerType = EMarkerType.Ability;
                            break;

                        // Any object with a turret component is both Turret and Structure.
                        case OrbitObject when obj.TryGetComponent(out Turret _):
                            {
                                MarkerType = EMarkerType.Turret | EMarkerType.Structure;
                                break;
                            }

                        case SpaceCraft craft:
                            {
                                // An EVA craft keeps whatever type it already had.
                                if (craft is not SpaceCraftEVA)
                                    SetSpaceCraftMarkerType(craft);
                                break;
                            }

                        case WreckModule:
                            {
                                MarkerType = EMarkerType.Structure;
                                break;
                            }

                        // Anything not listed falls back to Structure.
                        default:
                            MarkerType = EMarkerType.Structure;
                            break;
                    }
            }

            // These assignments come last, so they win over every earlier choice, including an
            // override.
            if (obj is Tombstone)
            {
                MarkerType = (ObjectMarkerData.EMarkerType.Ability | ObjectMarkerData.EMarkerType.Player);
            }

            if (obj is EjectedSpaceCraftwreck)
            {
                MarkerType = (ObjectMarkerData.EMarkerType.Ability | ObjectMarkerData.EMarkerType.Player);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CheckForOverrides(OrbitObject obj)
        {
            if (obj is EjectedSpaceCraftwreck)
            {
                MarkerType = (ObjectMarkerData.EMarkerType.Ability | ObjectMarkerData.EMarkerType.Player);
            }
        }

        /// <summary>
        /// An Infestation tag replaces the whole type with Ability.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CheckTags(CsTag[] objCsTags)
        {
            if (objCsTags.Matches("Infestation"))
                MarkerType = EMarkerType.Ability;
        }

        /// <summary>
        /// Player ships keep their type. For a craft whose slot id equals OrbitObject.MaxId.ID, the
        /// SpaceCraft type is applied only when a GameMaster module is present or an AncientPilot
        /// module evaluates true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSpaceCraftMarkerType(SpaceCraft spaceCraft)
        {
            if (spaceCraft.IsPlayerShip)
                return;
            if (spaceCraft.ModuleSlotObjectId == OrbitObject.MaxId.ID)
            {
                var pilotSlot = spaceCraft.GetModuleInSlot<GameMaster>();
                switch (pilotSlot)
                {
                    // Both listed cases break out of the switch and go on to
                    // HandleSpaceCraftSpecifics. The default case returns, leaving the type
                    // unchanged.
                    case not null:
                    case null when spaceCraft.GetModuleInSlot<AncientPilot>():
                        break;
                    default:
                        return;
                }
            }

            HandleSpaceCraftSpecifics(spaceCraft);
        }

        /// <summary>
        /// Sets the type to SpaceCraft, replacing any earlier type, and then copies the shield and
        /// hit point values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleSpaceCraftSpecifics(SpaceCraft spaceCraft)
        {
            MarkerType = EMarkerType.SpaceCraft;
            SetupShields(spaceCraft);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetInitialIconAndText()
        {
            // An unscanned name, when the scan component provides one, wins over the localized
            // object name.
            if (AssociatedOrbitObject is AbstractSpaceObject obj)
            {
                Text = obj.TryGetComponent(out ScanComponent scanComponent) &&
                       scanComponent.TryGetUnscannedName(out var name)
                    ? name
                    : obj.ObjectName.CurrentLocale.Output;
            }

            ForceHideLabel = AssociatedOrbitObject.TryGetComponent(out LabelDisplaySetting setting) && setting.ForceHide;
            ForceHideHealthBar = AssociatedOrbitObject.TryGetComponent(out HealthBarVisibilitySetting healthSetting) && healthSetting.ForceHide;
            
            if (AssociatedOrbitObject.spaceCraft != null)
            {
                var sc = AssociatedOrbitObject.spaceCraft;
                // The owner's PlayFabID must have at least four characters for the Substring call.
                // Example: nickname Nova with an id ending in 9F3A gives "Nova\n9F3A" plus a third
                // line.
                var uuid = $"{sc.Owner.PlayerNickname}\n{sc.Owner.PlayFabID.Substring(sc.Owner.PlayFabID.Length - 4)}";
                // An EVA shows the owner's nickname for the craft. Other craft keep the name
                // chosen above.
                Text = (AssociatedOrbitObject is SpaceCraftEVA) ? $"{uuid}\n{sc.Owner.GetNickname(AssociatedOrbitObject.spaceCraft)}" : $"{uuid}\n{Text}";
            }

            // Settings on ObjectMarkerOverride replace the force-hide flags that were read from
            // the separate setting components.
            if (AssociatedOrbitObject.TryGetComponent(out ObjectMarkerOverride markerData))
            {
                if (markerData.AdditionalText.IsValid)
                {
                    AdditionalText = markerData.AdditionalText;
                }

                ForceHideLabel = markerData.ForceHideLabel;
                ForceHideHealthBar = markerData.ForceHideHealthBar;
            }
            
            // Objects that have a TurretStatusProvider skip the health bar setup.
            if (!AssociatedOrbitObject.TryGetComponent(out TurretStatusProvider _))
                Ve.HealthVE.HealthBar.SetAsHealthBar(AssociatedOrbitObject.MaxHitPointsValue);

            // An icon from the asset reference holder, when present, wins over the object's
            // default marker icon.
            Ve.Icon.SetIcon(
                AssociatedOrbitObject.TryGetComponent(out CustomGameAssetReferenceHolder iconContainer)
                    ? iconContainer.DefaultValues.MarkerIcon
                    : AssociatedOrbitObject.Object.Value.MarkerIcon);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateMaxHP()
        {
            // Takes the ceiling from the object's HitPoints, then recomputes the distance and the
            // bar state.
            MaxHp.Value = AssociatedOrbitObject.HitPoints;
            Ve.HealthVE.HealthBar.MaxHP = (int)MaxHp.Value;
            
            // Distance receives the value returned by DistanceSquaredToEmbodiment.
            Distance.Value = AssociatedOrbitObject.DistanceSquaredToEmbodiment(AssociatedOrbitObject.Position);

            TryShowHealthBar();
            // Overwrites what TryShowHealthBar set. For example, an undamaged Elite marker that is
            // not locked or focused is first set to true, then to (true && false) || false ||
            // false, which is false.
            ShowHealthBar.Value = ShowHealthBarCondition;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangeStealth(bool obj)
        {
            // Only another player's craft is hidden in stealth. The local player's own craft, and
            // objects with no spacecraft, are left visible.
            if (obj)
            {
                // While hidden, the marker stops listening to the stealth effect until stealth
                // ends.
                if (AssociatedOrbitObject.spaceCraft != null && SYSALIN.Game.Player.Player.Local.SpaceCraftId !=
                    AssociatedOrbitObject.spaceCraft.Owner.SpaceCraftId)
                {
                    stealthEffect.OnStealthStateChanged -= ChangeStealth;
                    MarkerHidden = true;
                }
            }
            else
            {
                // Leaving stealth shows the marker again and restores the stealth effect
                // subscription.
                MarkerHidden = false;
                stealthEffect.OnStealthStateChanged += ChangeStealth;
            }
        }
        
        /// <summary>
        /// The locale argument is not used. The name is read from the current locale.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Relocalize(Locale obj)
        {
            // An unscanned name wins, and no other name is looked at.
            if (AssociatedOrbitObject is AbstractSpaceObject spaceObject && spaceObject.TryGetComponent(out ScanComponent scanComponent) &&
                scanComponent.TryGetUnscannedName(out var name))
            {
                Text = name;
                return;
            }

            // The GameObject name is the fallback, replaced by the localized object name when one
            // is set.
            Text = AssociatedOrbitObject.name;

            if (AssociatedOrbitObject is AbstractSpaceObject formed && formed.ObjectName.HasValue())
            {
                Text = formed.ObjectName.CurrentLocale.Output;
            }
        }

        /// <summary>
        /// Only the new value is used. The health bar and HitPoints are set together.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateHealth(float from, float to)
        {
            Ve.HealthVE.HealthBar.HP = to;
            
            HitPoints.Value = to;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnScanned(OrbitObject scannedObject, ScanFlags arg2)
        {
            Scanned.Value = true;
        }
        /// <summary>
        /// The damage percentage picks the icon. Above 0.75 gives the undamaged icon, below 0.01
        /// the destroyed icon, and below 0.25 the damaged icon. Values from 0.25 to 0.75 leave the
        /// icon unchanged; for example, 0.5 keeps the current icon.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateIcon()
        {
            if (AssociatedOrbitObject.Damage.Percentage > 0.75f)
                Ve.Icon.style.backgroundImage = ObjectMarkerViewer.DefaultAssets.IconUndamaged.Icon;
            else if (AssociatedOrbitObject.Damage.Percentage < 0.01f)
                Ve.Icon.style.backgroundImage = ObjectMarkerViewer.DefaultAssets.IconDestroyed.Icon;
            else if (AssociatedOrbitObject.Damage.Percentage < 0.25f)
                Ve.Icon.style.backgroundImage = ObjectMarkerViewer.DefaultAssets.IconDamaged.Icon;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateLockEmpowering(Helm helm)
        {
            if (AssociatedOrbitObject.TryGetComponent(out TargetLockEmpoweringAddition addition))
            {
                addition.UpdateEmpoweringStateOn(helm);
            }
        }

        /// <summary>
        /// Defects are never aggressive. Any other object is marked as aggro on the player when its
        /// Aggressive component points at a craft owned by someone other than the local player.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateAggression()
        {
            AggroState = MarkerType.HasFlag(EMarkerType.Defect) ? 
                // Meaning: Neutral 
                EAggro.None :
                (AssociatedOrbitObject.TryGetComponent(out Aggressive aggressive) && 
                 aggressive.AssociatedHostileOrbitObject?.spaceCraft?.Owner is not null && 
                 SYSALIN.Game.Player.Player.Local.IsNotNull() && 
                 aggressive.AssociatedHostileOrbitObject.spaceCraft.Owner != SYSALIN.Game.Player.Player.Local) ? EAggro.Player : EAggro.None;
            
            // Enemy is only ever added here, never removed.
            if (AggroState.HasFlag(EAggro.Player) == false)
                return;

            Affiliation |= EAffiliation.Enemy;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetupShields(SpaceCraft spaceCraft)
        {
            MaxShieldEnergy.Value = spaceCraft.ShieldEnergy.Maximum;
            // Any invulnerability value above zero counts as invulnerable.
            Invulnerable.Value = (int)spaceCraft.Invulnerability > 0;
            ShieldEnergy.Value = spaceCraft.ShieldEnergy.Current;

            MaxHp.Value = spaceCraft.HitPoints;
            Ve.HealthVE.HealthBar.MaxHP = (int)MaxHp.Value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangeInvulnerability(bool obj)
        {
            Invulnerable.Value = obj;
        }
        
        /// <summary>
        /// Needs the object to have a spacecraft.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangeMaxShield()
        {
            MaxShieldEnergy.Value = AssociatedOrbitObject.spaceCraft.ShieldEnergy.Maximum;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateShield(float from, float to)
        {
            ShieldEnergy.Value = to;
        }
        
        /// <summary>
        /// Handlers are removed first, so no late event can write into variables that base.Dispose
        /// has already disposed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Dispose()
        {
            UnsubscribeEvents();

            base.Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnsubscribeEvents()
        {
            // A marker that was never initialized has nothing to remove.
            if (AssociatedOrbitObject is null)
                return;

            AssociatedOrbitObject.IsInStealth.OnChanged -= ChangeStealth;
            AssociatedOrbitObject.Marking.OnChanged -= Relocalize;
            AssociatedOrbitObject.OnEmbodimentChange -= _onActiveChanged;
            AssociatedOrbitObject.OnActivationChange -= _onActiveChanged;

            AssociatedOrbitObject.OnDestroyed -= Dispose;

            AssociatedOrbitObject.HitPointsChanged -= UpdateHealth;

            AssociatedOrbitObject.OnShieldsRechargeChangeApprox -= ChangeMaxShield;
            AssociatedOrbitObject.OnShieldEnergyChangeApprox -= UpdateShield;
            AssociatedOrbitObject.OnInvulnerabilityChange -= ChangeInvulnerability;
            AssociatedOrbitObject.OnEnterProximity -= UpdateDistance;
            AssociatedOrbitObject.OnExitProximity -= TryHideHealthBar;
            AssociatedOrbitObject.OnModifiersChanged -= UpdateMaxHP;

            // Also checks for a destroyed Unity object, not just a null reference.
            if (stealthEffect && stealthEffect != null)
                stealthEffect.OnStealthStateChanged -= ChangeStealth;
            
            if (AssociatedOrbitObject.Damage != null)
                AssociatedOrbitObject.Damage.OnChange -= UpdateIcon;
            
            // Both lock listeners are removed together.
            if (TargetLock != null)
            {
                TargetLock.OnStatusChange.RemoveListener(Ve.LockOnStatusChanged);
                TargetLock.OnStatusChange.RemoveListener(_onLockStatusChanged);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void TryShowHealthBar(bool focused = false)
        {
            base.TryShowHealthBar(focused);
        }

        /// <summary>
        /// Adds the GameObject name, or "Unknown" when no object is attached.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return $"{base.ToString()} - {(AssociatedOrbitObject == null ? "Unknown" : AssociatedOrbitObject.gameObject.name)}";
        }
    }
}
