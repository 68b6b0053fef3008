using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Client.Player;
using SYSALIN.Client.Player.Interactions;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Modules.Shield;
using DG.Tweening;
using Gameplay.SpacePlatforms;
using UI.Core;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UIElements;
using Label = UnityEngine.UIElements.Label;

namespace UI.PilotHUD
{
    public class PilotHUD : MonoBehaviour
    {
        public UIDocument Doc;
        public VisualTreeAsset BoosterUXML;

        public Label speedIndicator;
        public VisualElement pilotHUDVE;
        public VisualElement cruiseModeStatusVE;
        public VisualElement powerStatusVE;
        
        public AspectRatioVE hudAspectController;
        public VisualElement areasOfEffectContainer;
        public VisualElement poweredOnRootVE;
        public VisualElement poweredOffRootVE;
        
        public MovingSpacePlatform ship;
        public Helm helm;
        public CruiseControlModule cruiseControl;
        public ThrusterBoosterController boosterLogic;
        public BoosterDisplayer booster;

        public Gameplay.Ship.VoidJump.VoidJumpSystem voidJumpSystem;
        public ModifierDisplayer modifierDisplayer;

        public bool isDisplayed = false;
        public readonly Dictionary<VisualElement, IVisualElementScheduledItem> blinkingElements = new();
        public Dictionary<AreaStatEffectApplier, UI.MainHUD.SectorTwistVE> areaStateVisuals;
        public LabelSizer twistsLabelSizer;
        [StatTypeField] public List<int> LoggedStats;
        public bool inVoid;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Awake()
        {
            pilotHUDVE = Doc.rootVisualElement;
            speedIndicator = pilotHUDVE.Q<Label>("speedIndicator");
            
            var _payloadRoot = pilotHUDVE.Q("payload-root");
            ship.payloadManager.Root = _payloadRoot;

            cruiseModeStatusVE = pilotHUDVE.Q("status-root");
            powerStatusVE = pilotHUDVE.Q("power-off");
            poweredOnRootVE = pilotHUDVE.Q("power-on");
            poweredOffRootVE = powerStatusVE;
    
            hudAspectController = pilotHUDVE.Q<AspectRatioVE>("hud-aspect-controller");
            areasOfEffectContainer = hudAspectController.Q("areas-of-effect-container");
            if (LoggedStats == null || LoggedStats.Count == 0)
            {
                LoggedStats = new List<int>()
                {
                    (int)Gameplay.StatType.HullPoints, (int)Gameplay.StatType.ShieldPoints,
                    (int)Gameplay.StatType.ShieldPointsAbsorbed, (int)Gameplay.StatType.FighterPoints,
                    (int)Gameplay.StatType.MovementSpeedMod, (int)Gameplay.StatType.PlayerTorqueMod, (int)Gameplay.StatType.CooldownRateMod,
                    (int)Gameplay.StatType.ResourceRegenRate, (int)Gameplay.StatType.TimeToClime, (int)Gameplay.StatType.ExhaustionChargeTimeLimit,
                    (int)Gameplay.StatType.SmallHopeTime, (int)Gameplay.StatType.GrantedHopeTime
                };
            }

        }

        public void InteractionModeChanged(InteractionMode newMode)
        {
            UnityRuntimeDebug.Log("PilotHUD.InteractionModeChanged", "PILOT HUD new interaction mode: " + newMode);
        }

        public void CruiseModeStatusChanged(bool cruiseModeActivated)
        {
            cruiseModeStatusVE.Q<Label>().text = cruiseModeActivated ? "ACTIVE" : "INACTIVE";
            
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator Start()
        {
            var hullpoints = Doc.rootVisualElement.Q<PlayerStatusVE>("hull");

            while (ship.hullPoints == null)
                yield return null;

            hullpoints.Init(ship.hullPoints);
            
            if (ship.movementShield)
            {
                var shieldVisual = GetComponentInChildren<ShieldDisplayer>();
                if (shieldVisual != null)
                    shieldVisual.AddShield(ship.movementShield.damagable);
            }

#if UNITY_EDITOR
            foreach (var logged in LoggedStats)
            {
                var early_modifiable = ship.stats.Get(logged);
                if (early_modifiable == null)
                {
                    UnityRuntimeDebug.Warning(ToString(), $"Modifiable with Hash {logged} isn't existing for {this.ship.name}");
                    continue;
                }
                early_modifiable.OnRefreshed.AddListener((modifiable) =>
                {
                    var modifier = modifierDisplayer.Modifiers.Query<ModifierVE>().Where(ve => ve.statType == modifiable.HashType).ToList();
                    if (modifier.Count == 0)
                    {
                        var new_mod = modifierDisplayer.AddModifier(modifiable.HashType);
                        if (new_mod != null)
                            new_mod.UpdateValue(modifiable);
                        else
                        {
                            UnityRuntimeDebug.Warning(ToString(),$"Failed to add logged statistic for {modifiable.HashType}");
                        }
                    }
                    else if (modifier.Count == 1)
                    {
                        modifier[0].UpdateValue(modifiable);
                    }
                    else
                    {
                        UnityRuntimeDebug.Warning(ToString(),$"More then one logged statistic for {modifiable.HashType}. Only one is allowed for statistic to log.");
                    }
                });
            }
#endif

            cruiseControl.cruiseModeStatus.onValueChanged.AddListener(CruiseModeStatusChanged);

            boosterLogic.register_charge_ctrl(BoosterUXML.Instantiate(), false);
            var boosters = Doc.rootVisualElement.Q("boosters");
            boosters.Insert(boosters.childCount, boosterLogic.get_booster_visual(false));

            booster =  boosters.Q<BoosterDisplayer>();
            
            booster.Init(boosterLogic, 15, 180, 60, 0, 180);

            boosterLogic.speed_boost_ctrl.remaining_cooldown.onValueChanged.AddListener((v) => booster.SetCooldown(v, boosterLogic.speed_boost_ctrl.cooldown.Value));

            boosterLogic.speed_boost_ctrl.onStateChanged.AddListener((f, t) => {
                Debug.Log($"state of boosters: {f} -> {t}");
                switch (f) {
                    case InteractableObject.EState.ACTIVATING:
                        booster.StopCharge();
                        break;
                    case InteractableObject.EState.DEPLETING:
                        booster.StopDischarge();
                        booster.SetEmpty();
                        break;
                    case InteractableObject.EState.CLEAR:
                        booster.StopDischarge();
                        booster.StopCharge();
                        break;
                    default:
                        break;
                }
            });
            

            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDestroy()
        {
            cruiseControl.cruiseModeStatus.onValueChanged.RemoveAllListeners();
            var hullpoints = Doc.rootVisualElement?.Q<PlayerStatusVE>("hull");
            if (hullpoints != null && ship.hullPoints != null)
                ship.hullPoints.OnRefreshed.RemoveListener(hullpoints.OnHullPointsValueChange);

            if (boosterLogic != null && booster != null)
            {
                boosterLogic.speed_boost_ctrl.remaining_cooldown.onValueChanged.RemoveAllListeners();
                boosterLogic.speed_boost_ctrl.onStateChanged.RemoveAllListeners();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnSectorAreaStatAffectEnabled(AreaStatEffectApplier applier, bool state)
        {
            if (state == false)
            {
                if (areaStateVisuals.TryGetValue(applier, out var visual))
                {
                    UnityRuntimeDebug.Log(ToString(), $"{applier.name} destroyed area state visual!");
                    areasOfEffectContainer.Remove(visual);
                    areaStateVisuals.Remove(applier);
                    twistsLabelSizer.OnTextChanged();
                }
                return;
            }
            
            var ve = new UI.MainHUD.SectorTwistVE();
            ve.name = $"{applier.EffectName} VE";
            areaStateVisuals.Add(applier, ve);
            areasOfEffectContainer.Add(ve);

            ve.ToggleEnable(true);
            ve.StartEffect(applier.EffectName, applier.ShortEffectIconEnabled, applier.EffectIcon);
            UnityRuntimeDebug.Log(ToString(), $"{applier.name} added area state visual!");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnEnteredVoid()
        {
            UnityRuntimeDebug.Log(ToString(), $"{ship.name} entered void.");
            ToggleVoidState(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnExitedVoid()
        {
            UnityRuntimeDebug.Log(ToString(), $"{ship.name} exited void.");
            ToggleVoidState(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToggleVoidState(bool state)
        {
            if (isDisplayed == false)
            {
                inVoid = state;
                return;
            }

            if (inVoid == state)
                return;

            UnityRuntimeDebug.Log(ToString(),$"Toggling void {state}!");
            inVoid = state;

            if (inVoid == false)
            {
                hudAspectController.style.maxWidth = StyleKeyword.Null;
                for (var child_id = 0; child_id < hudAspectController.childCount; child_id++)
                {
                    var child = hudAspectController[child_id];
                    if (child is InVoidToggle toggle)
                        toggle.Toggle(inVoid);
                    else
                        child.style.opacity = 1f;
                }
                return;
            }
            else
            {
                hudAspectController.style.maxWidth = hudAspectController.resolvedStyle.width;
                foreach (var child in hudAspectController.Children())
                {
                    if (child is InVoidToggle toggle)
                        toggle.Toggle(inVoid);
                    else
                        child.style.opacity = 0.25f;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PowerChanged(bool powerOn)
        {
            if (powerOn)
            {
                poweredOnRootVE.style.display = DisplayStyle.Flex;
                poweredOffRootVE.style.display = DisplayStyle.None;
            }
            else
            {
                poweredOnRootVE.style.display = DisplayStyle.None;
                poweredOffRootVE.style.display = DisplayStyle.Flex;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
        {
            if (ship.localVelocity == Vector3.zero)
            {
                speedIndicator.text = $"{ship.velocity.ToStringHighDetail("N2")} m/s";
            }
            else
            {
                UnityEngine.Vector3 speed = Vector3.Scale(ship.localVelocity, ship.cachedLocalToGlobal);
                speedIndicator.text = $"{speed.ToStringHighDetail("N2")} m/s";
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnEnable()
        {
            cruiseControl.cruiseModeStatus.onValueChanged.AddListener(CruiseModeStatusChanged);
            LocalPlayerManager.LocalPlayerSettings.onFirstPersonFullHUDChanged += OnSettingsChanged;
            LocalPlayerManager.LocalPlayerSettings.onLeftHandedPilotChanged += OnSettingsChanged;
            twistsLabelSizer = hudAspectController.Q<LabelSizer>("TwistsText");
            areaStateVisuals = new();
            
            areasOfEffectContainer.Clear();
            if (ship.isInVoid != null && ship.isInVoid.value)
                inVoid = true;
            if (this.ship.cachedLocalToGlobal == Vector3.zero)
                return;
            PowerChanged(ship.IsPowered());
            EnableUI(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDisable()
        {
            cruiseControl.cruiseModeStatus.onValueChanged.RemoveListener(CruiseModeStatusChanged);
            LocalPlayerManager.LocalPlayerSettings.onFirstPersonFullHUDChanged -= OnSettingsChanged;
            LocalPlayerManager.LocalPlayerSettings.onLeftHandedPilotChanged -= OnSettingsChanged;
            isDisplayed = false;
            EnableUI(false);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EnableUI(bool enable)
        {
            SetDisplay(enable);
            hudAspectController.display = enable;
            speedIndicator.style.display = enable ? DisplayStyle.Flex : DisplayStyle.None;
            modifierDisplayer.EnableUI(enable);
            if (enable)
            {
                SetAspectControllerActive(true);
            }
            else
            {
                hudAspectController.RemoveFromHierarchy();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDisplay(bool state)
        {
            if (state)
            {
                if (isDisplayed == false)
                {
                    UnityRuntimeDebug.Log(ToString(), $"Enabling {ship.name} full UI");
                    isDisplayed = true;
                    hudAspectController.style.display = DisplayStyle.Flex;
                    hudAspectController.display = true;
                    var voidState = inVoid;
                    inVoid = !voidState;
                    ToggleVoidState(voidState);
                }
            }
            else
            {
                if (isDisplayed)
                {
                    UnityRuntimeDebug.Log(ToString(), $"Disabling {ship.name} full UI");
                    isDisplayed = false;
                    hudAspectController.style.display = DisplayStyle.None;
                    hudAspectController.display = false;
                }
            }
        }
        
        

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnSettingsChanged()
        {
            SetAspectControllerActive(true);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAspectControllerActive(bool state)
        {
        }
    }
}
