/*
 * Shows one object in the tactical view as a marker with a border, an icon, lock-on labels, an
 * ability ring and two segmented bars for health and energy. Init finds the child elements by USS
 * class, creates the bars and applies the data's visibility, icon, affiliation and label.
 * Visibility lives in the data's tri-state IsVisible, while marker type and affiliation appear as
 * class names on the element. Health, energy and shield values come from targetableComponent, a
 * scheduled step advances the ability ring, and Reset clears the element and its Data so the
 * element can be reused.
 */
using System.Linq;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.TargetLocking;
using SYSALIN.Utils;
using UI.Core;
using UI.HUD;
using UI.Vector;
using UnityEngine;
using UnityEngine.UIElements;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace UI.ObjectMarker
{
    public class MarkerVE : BaseMarkerVE, IObjectMarkerContainer, IToolTipDataProvider<MarkerPosition>
    {
        public VisualElement border,
            icon,
            fill,
            abilityBarFill,
            abilityBar,
            LockOn,
            EmpoweredLockOn,
            EmpoweredLabelContainer;

        public SegmentedHealthBarVE healthBar { get; set; }

        public SegmentedHealthBarVE energyBar { get; set; }

        public VisualElement hpEnergyBar, invulnurableShield;

        public Label lockOnLabel, lockOnDistanceLabel, empoweredLockOnLabel;

        public FocusCircleAnimation FocusAnimation;
        public int FollowTargetID;
        /// <summary>
        /// The ability duration that each animation step divides by; it is copied from the marker
        /// data when an ability animation starts.
        /// </summary>
        public float abilityTime = 0f;

        public bool IsBlinking { get; set; }

        public CircleVE progressCircle;

        public IVisualElementScheduledItem blinkingSchedule;
        public IVisualElementScheduledItem abilitySchedule;
        /// <summary>
        /// True during the charge-down phase that follows a full ring; the step after it stops the
        /// animation.
        /// </summary>
        public bool abilityCastInverted;
        public IVisualElementScheduledItem _blinkingAnimation;

        public float AbilityProgress { get; set; }

        /// <summary>
        /// The tooltip shows the same object as the Data property.
        /// </summary>
        public MarkerPosition TooltipData
        {
            get
            {
                return Data;
            }
        }

        public IUpgradeModule upgradeModule;
        public IValuedUpgradeModule valuedModule;

        /// <summary>
        /// Setup, ChangeAggro, UpdateIcon and Reset write names, types and icons through this
        /// property rather than through the data field.
        /// </summary>
        public ObjectMarkerData Data { get; set; }

        /// <summary>
        /// The data this element shows; Reset clears it while Data keeps its own reference.
        /// </summary>
        public ObjectMarkerData data;

        /// <summary>
        /// The orbit object marker this element belongs to, if any.
        /// </summary>
        public OrbitObjectMarker marker;
        public object _owner;

        public Vector3 worldPos;
        /// <summary>
        /// When true, IsMarkerDisplayed reports the marker as not displayed.
        /// </summary>
        public bool cachedPreview;
        /// <summary>
        /// Used as the starting segment count of both bars that Init creates.
        /// </summary>
        public int health = 1;
        public bool isInit;
        public bool destroyed;
        public bool wasInViewport;
        public bool removed;
        public bool disabled;
        public bool CrewMemberCanCarry;
        public Label distanceLabel;
        public Label labelLabel;
        public VisualElement urgencyIcon;

        /// <summary>
        /// The state the marker shows health, energy and shield of.
        /// </summary>
        public IMarkerTargetable targetableComponent;

        public override Vector3 WorldPos
        {
            get => worldPos;
        }

        public override bool IsMarkerDisplayed
        {
            get => !cachedPreview;
        }

        public override void Setup(AttachToPanelEvent ev)
        {
            base.Setup(ev);

            // Only activity markers whose carrier is an Activity get the dashed progress circle;
            // other markers keep the base setup.
            if (data != null && data.MarkerType == ObjectMarkerData.EMarkerType.Activity && data.DataCarrier is Activity activityData)
            {
                CircleVE circleVE = new CircleVE();
                circleVE.pickingMode = PickingMode.Ignore;
                circleVE.segments = 1;
                circleVE.LineWidth = 1.7f;
                circleVE.dashedLine = true;
                circleVE.SetStartEnd(5, 4.7f);
                circleVE.AddToClassList(nameof(progressCircle));
                Add(circleVE);
                progressCircle = circleVE;
                int localizationKey = activityData.WorldActivityTimerData.LocalizationKey;

                // With a positive localization key, the activity's name replaces both the icon
                // name and the marker name in Data.
                if (localizationKey > 0)
                {
                    Data.IconName = activityData.WorldActivityTimerData.ActivityName;
                    Data.MarkerName = activityData.WorldActivityTimerData.ActivityName;
                }
            }
        }

        /// <summary>
        /// The parameter hides the data field of the same name: reads in this method use the
        /// argument, while Toggle and UpdateAffiliation read and write the field.
        /// </summary>
        public virtual void Init(ObjectMarkerData data)
        {
            // Enemy markers use their own border holder, and the generic marker border is the
            // fallback.
            if (border == null)
                border = this.Q<VisualElement>(null, "enemy-border-holder");

            if (border == null)
            {
                border = this.Q<VisualElement>(null, "marker-border");

                // Without any border element the marker stays uninitialized: nothing below runs
                // and isInit remains false.
                if (border == null)
                    return;
            }

            if (icon == null)
                icon = this.Q<VisualElement>(null, "marker-icon");

            if (fill == null)
            {
                // This looks up the same class as icon, so fill and icon are normally one element;
                // its tint is copied from its inline background color.
                fill = this.Q<VisualElement>(null, "marker-icon");
                fill.style.unityBackgroundImageTintColor = fill.style.backgroundColor;
            }

            if (abilityBarFill == null)
                abilityBarFill = this.Q<VisualElement>(null, "marker-ability-bar");

            if (abilityBar == null)
                abilityBar = this.Q<VisualElement>(null, "marker-ability-icon");

            if (EmpoweredLockOn == null)
                EmpoweredLockOn = this.Q<VisualElement>(null, "marker-empowered-icon");

            if (EmpoweredLabelContainer == null)
                EmpoweredLabelContainer = this.Q<VisualElement>(null, "empowered-label-container");

            // Cleared on every Init so a reused marker does not keep an empowered icon from
            // before.
            if (EmpoweredLockOn != null)
                EmpoweredLockOn.style.backgroundImage = null;

            if (EmpoweredLabelContainer != null)
                EmpoweredLabelContainer.RemoveFromClassList("empowered-label-container-hack");

            if (LockOn == null)
                LockOn = this.Q<VisualElement>(null, "marker-lock-on-target");

            if (lockOnLabel == null)
                lockOnLabel = this.Q<Label>(null, "marker-lock-on-target-health");

            if (lockOnDistanceLabel == null)
                lockOnDistanceLabel = this.Q<Label>(null, "marker-lock-on-target-distance");

            if (empoweredLockOnLabel == null)
                empoweredLockOnLabel = this.Q<Label>(null, "marker-empowered-lock-on-target-label");

            if (LockOn != null)
                LockOn.visible = false;

            FocusAnimation ??= new FocusCircleAnimation();

            // Each bar is created once and reused by later Init calls, so its segment count stays
            // at the health value seen by the first Init.
            if (healthBar == null)
            {
                healthBar = new SegmentedHealthBarVE(1, 0.002f);
                healthBar.pickingMode = PickingMode.Ignore;
                healthBar.style.position = Position.Absolute;

                healthBar.Segments = health;
                healthBar.Init();
                healthBar.resizable = false;
            }

            if (energyBar == null)
            {
                energyBar = new SegmentedHealthBarVE(1, 0.002f);
                energyBar.pickingMode = PickingMode.Ignore;
                energyBar.style.position = Position.Absolute;
                // The energy bar differs from the health bar only by this class.
                energyBar.AddToClassList("marker-energy");

                energyBar.Segments = health;
                energyBar.Init();
                energyBar.resizable = false;
            }

            if (data != null)
            {
                this.SetVisibility(data.IsVisible == Tri.Yes);
                UpdateIcon(data.Icon?.Value);
            }

            // The icon container starts hidden; StartAbilityAnimation and the quest provider's
            // handling of PiraEncounter markers show it again.
            ToggleContainer(false);
            UpdateAffiliation(data.Affiliation, false);
            if (icon != null && data.Icon != null) icon.style.backgroundImage = data.Icon.Value.texture;

            if (border == null)
                Debug.Log("Failed Init on " + ToString() + " marker");
            else
                border.pickingMode = PickingMode.Ignore;

            UpdateLabel(data.MarkerName);

            // Hover goes through the event's current target, so OnPlayerHover runs on this marker,
            // including any subclass override.
            RegisterCallback<PointerEnterEvent>(ev => { ev.currentTarget.As<MarkerVE>()?.OnPlayerHover(true); });
            RegisterCallback<PointerLeaveEvent>(ev => { ev.currentTarget.As<MarkerVE>().OnPlayerHover(false); });

            // The bars start hidden; ShowHealthBar(true) displays them and refreshes their values.
            ShowHealthBar(false);

            isInit = true;
            // Applies the data's visibility again through Toggle, which leaves a Wait state
            // untouched.
            Toggle(data.IsVisible == Tri.Yes);
        }

        public void Toggle(bool state)
        {
            // Wait means visibility is still undecided, so neither state may overwrite it;
            // otherwise true stores Yes and false stores No.
            if (data.IsVisible != Tri.Wait)
            {
                data.IsVisible = state ? Tri.Yes : Tri.No;
            }
        }

        public void UpdateType(ObjectMarkerData.EMarkerType markerType)
        {
            data.MarkerType = markerType;
            // The previous type's class is not removed here; ChangeAggro removes the NPC and
            // activity classes itself.
            AddToClassList(markerType.ToString());
        }

        public void SetLockOn(TargetLock targetLock)
        {
            // A lock holding at least one target shows the lock-on element; a null or empty lock
            // hides it.
            if (targetLock != null && targetLock.IsEmpty() == false && LockOn != null)
            {
                LockOn.visible = true;
            }
            else if (LockOn != null)
            {
                LockOn.visible = false;
            }
        }

        public void UpdateDistanceLabel(string text)
        {
            distanceLabel.text = text;
        }

        public void ChangeAggro(ObjectMarkerData.EAggro agro)
        {
            data.AggroState = agro;
            // The type is the NPC value offset by the aggro value, so an aggro with value 0 gives
            // NPC and each higher aggro value selects the next type after NPC.
            Data.MarkerType =
                (ObjectMarkerData.EMarkerType) ((int) ObjectMarkerData.EMarkerType.NPC +
                                                (int) data.AggroState);

            // Removes the class of every type this method can have set before the new one is
            // added.
            RemoveFromClassList("NPC");
            RemoveFromClassList("NPCAggressive");
            RemoveFromClassList("NPCNeutral");
            RemoveFromClassList("Activity");

            AddToClassList(data.MarkerType.ToString());
        }

        public virtual void UpdateScanned(bool scanned)
        {
            data.Scanned.Value = scanned;

            // Only plain NPC markers change here: an unscanned one shows Neutral and a scanned one
            // applies its stored aggro again.
            if (data.MarkerType == ObjectMarkerData.EMarkerType.NPC)
                ChangeAggro(scanned ? data.AggroState : ObjectMarkerData.EAggro.Neutral);
        }

        public void ShowHealthBar(bool state)
        {
            // Returns only when both bars are missing; Init creates both together.
            if (healthBar == null && energyBar == null)
                return;

            healthBar.style.display = state ? DisplayStyle.Flex : DisplayStyle.None;
            energyBar.style.display = state ? DisplayStyle.Flex : DisplayStyle.None;

            // Values are refreshed only when the bars are shown, and they come from
            // targetableComponent, which must be set by then.
            if (state) SetHp();
        }

        public void SetHp()
        {
            if (healthBar != null) healthBar.SetProgress(targetableComponent.Health);
            if (energyBar != null) energyBar.SetProgress(targetableComponent.Energy);
        }

        public void SetShieldValue(float obj)
        {
            // The shield fraction is read from targetableComponent, not from the argument.
            healthBar.SetShieldProgress(targetableComponent.ShieldPercentage);
        }

        public void ToggleInvulnerable(bool obj)
        {
            healthBar.ToggleInvulnerable(obj);
        }

        public override void SetVisibility(bool state)
        {
            base.SetVisibility(state);
            // The crew label follows the marker's visibility as well.
            Label label = this.Q<Label>(null, "crew-marker");
            if (label != null) label.visible = state;
        }

        public void MarkerContainerHide(bool doHide)
        {
            ToggleContainer(false);
        }

        /// <summary>
        /// data must still be set when this runs, because it is written first and cleared only
        /// afterwards; Data must also be non-null, since its icon and sprite fields are cleared
        /// below.
        /// </summary>
        public override void Reset() {
            energyBar.style.display = DisplayStyle.None;

            healthBar.ToggleInvulnerable(false);

            if (distanceLabel != null)
                distanceLabel.text = string.Empty;

            data.DistanceToObject = default;

            destroyed = false;
            data = null;
            _owner = null;
            wasInViewport = false;
            visible = false;

            // Marks the element as returned; Init does not reset this flag.
            removed = true;
            disabled = false;

            if (icon != null)
                icon.style.backgroundImage = null;

            // Clears every icon and sprite source so a reused marker cannot show the previous
            // object's image.
            Data.IconName = string.Empty;
            Data.SpriteName = string.Empty;
            Data.WorldSpriteName = string.Empty;

            Data.IconBundle = null;
            Data.SpriteBundle = null;
            Data.WorldSpriteBundle = null;
            Data.AdditionalIconPath = null;

            Data.Icon = null;
            Data.Sprite = null;
        }

        /// <summary>
        /// Shows or hides the icon container of the marker.
        /// </summary>
        public void ToggleContainer(bool state)
        {
            // With no container there is nothing to toggle; the hidden class carries the styling.
            _markerContainer?.EnableInClassList(MARKER_CONTAINER_HIDDEN, !state);
        }

        /// <summary>
        /// Stores the affiliation and styles the marker with its class; the previous affiliation's
        /// class is removed.
        /// </summary>
        public void UpdateAffiliation(ObjectMarkerData.EAffiliation affiliation, bool animate)
        {
            // Without data, the new class is added without removing any previous one.
            if (data != null)
            {
                RemoveFromClassList(data.Affiliation.ToString());
                data.Affiliation = affiliation;
            }

            AddToClassList(affiliation.ToString());
        }

        public void UpdateLabel(string text)
        {
            if (labelLabel != null)
                labelLabel.text = text;
        }

        public void ToggleUrgencyIcon(bool state)
        {
            if (urgencyIcon != null)
                urgencyIcon.visible = state;
        }

        public void ShowUrgencyIcon() => ToggleUrgencyIcon(true);

        public void HideUrgencyIcon() => ToggleUrgencyIcon(false);

        public void StopAllAnimations()
        {
            StopAbilityAnimation();
            IsBlinking = false;
        }

        public void StopAbilityAnimation()
        {
            // Dropping the schedule after pausing it lets the next StartAbilityAnimation create a
            // fresh one.
            if (abilitySchedule != null)
            {
                abilitySchedule?.Pause();
                abilitySchedule = null;
            }

            abilityBarFill.RemoveFromClassList("big_flash_chargeup");
            AbilityProgress = 0;
            abilityCastInverted = false;
            SetAbilityVisibility(false);
            // An empty StyleRotate drops the inline rotation so the stylesheet value applies
            // again.
            abilityBarFill.style.rotate = new StyleRotate();
        }

        /// <summary>
        /// The parameter hides the icon field, so the element is reached through this.icon.
        /// </summary>
        public void UpdateIcon(Sprite icon)
        {
            // Without a targetable component no icon is applied, not even the sprite passed in.
            if (targetableComponent == null) return;

            // Only vehicles look up an upgrade module; every other type simply shows the sprite
            // passed in.
            if(data.MarkerType != ObjectMarkerData.EMarkerType.Vehicle) {
                this.icon.style.backgroundImage = new StyleBackground(icon);
                return;
            }

            UpgradeModuleData module = null;

            if (targetableComponent is BuildableShipModule buildableShipModule) {
                // Each circuit whose handle covers this marker's world position is checked; when
                // several match, the module of the last one wins.
                foreach (var circuit in buildableShipModule.GetConnectionCircuits) {
                    if (!circuit.Handle.IsWithinRange(WorldPos, out IUpgradeModule modu)) continue;
                    if (modu == null) {
                        continue;
                    }

                    module = modu.ModuleData;
                    upgradeModule = modu;
                    if (modu is IValuedUpgradeModule valued) valuedModule = valued;
                }
            }
            else if (targetableComponent is UpgradingDockingBay bay) {
                module = bay.ModuleData;
                upgradeModule = bay;
                if (bay is IValuedUpgradeModule valued) valuedModule = valued;
            }

            // Without a module icon, the icon is loaded by name from the asset bundle cache; an
            // empty name is first derived from the targetable component.
            if ((module == null || module.Icon == null)) {
                if (string.IsNullOrEmpty(this.Data.IconName)) {
                    this.Data.IconName = IdentifierFormatter.GetName(targetableComponent);
                }

                var handle = Core.Directory.GetService<AssetBundleCacheService>().GetSpriteFromBundle(this.Data.IconName);

                // A failed load keeps the current Data.Icon value, which is then shown again, so
                // Data.Icon must be non-null.
                if (handle.Result != null) {
                    this.Data.Icon.Value = handle.Result;
                }

                this.icon.style.backgroundImage = new StyleBackground(this.Data.Icon.Value);

                return;
            }
            

            this.icon.style.backgroundImage = module.Icon.texture;

            // The module icon's name is stored so later lookups by name find the same sprite.
            data.IconName = module.Icon.name;

            if (string.IsNullOrEmpty(data.MarkerName) && data.Sprite != null)
                UpdateLabel(module.name);
        }
        

        public void SetAbilityVisibility(bool state)
        {
            abilityBar.visible = state;
            // The fill is hidden even when the bar is shown; StartAbilityAnimation makes it
            // visible after this call.
            abilityBarFill.visible = false;
        }

        public void StartAbilityAnimation(ObjectMarkerData markerData)
        {
            // Any other marker type stops a running ability animation instead.
            if (markerData.MarkerType == ObjectMarkerData.EMarkerType.Ability)
            {
                SetAbilityVisibility(true);
                abilityBarFill.visible = true;
                abilityTime = markerData.AbilityTime;
                abilityBarFill.style.rotate = new StyleRotate(new Rotate(new Angle(0f, AngleUnit.Degree)));

                abilityCastInverted = false;

                // The flash and the container appear only when starting from zero progress, not
                // when resuming.
                if (AbilityProgress.ImpreciseE(0f))
                {
                    abilityBarFill.AddToClassList("big_flash_chargeup");
                    ToggleContainer(true);
                }

                // A running schedule is kept, so repeated calls do not add a second stepper.
                if (abilitySchedule == null)
                {
                    // Runs AbilityAnimationStep repeatedly with a one-millisecond interval and
                    // starting delay.
                    abilitySchedule = schedule.Execute(AbilityAnimationStep).Every(1).StartingIn(1);
                    abilitySchedule.Resume();
                }
            }
            else
            {
                StopAbilityAnimation();
            }
        }

        public void AbilityAnimationStep(TimerState t)
        {
            // The charge-up phase runs while progress is below 1.01, so the last step may draw
            // slightly past a full turn.
            if (AbilityProgress < 1.01f)
            {
                // Progress maps linearly to degrees: 0.5 gives 180.
                var angle = new Angle(AbilityProgress * 360, AngleUnit.Degree);

                if (float.IsNaN(angle.value))
                {
                    angle.value = 0;
                }

                var rotation = new Rotate(angle);
                abilityBarFill.style.rotate = new StyleRotate(rotation);
                // The fill's first child gets the same rotation, so the fill must have at least
                // one child.
                abilityBarFill.Children().First().style.rotate = new StyleRotate(rotation);

                // Each step adds 0.017 / abilityTime; with abilityTime 2 that is 0.0085, so about
                // 119 steps are needed to pass 1.01.
                AbilityProgress += 0.017f / abilityTime;
            }
            else
            {
                // After charge-up, the next step sets progress to 2 and starts charge-down; the
                // step after that meets this condition and stops the animation.
                if (abilityCastInverted || AbilityProgress >= 2.00f)
                {
                    StopAbilityAnimation();
                }
                else
                {
                    abilityCastInverted = true;
                    AbilityProgress = 2f;
                    // Both rotations are set in the same step, so the element ends at 0 degrees
                    // with the charge-down class added.
                    abilityBarFill.style.rotate = new StyleRotate(new Rotate(new Angle(-360, AngleUnit.Degree)));
                    abilityBarFill.AddToClassList("big_flash_chargedown");
                    abilityBarFill.style.rotate = new StyleRotate(new Rotate(new Angle(0, AngleUnit.Degree)));
                }
            }
        }

        public void EnablePersonLockLabel()
        {
            if (empoweredLockOnLabel != null) empoweredLockOnLabel.RemoveFromHierarchy();

            // The id is the follow target's x position truncated to an int, or -1 when there is no
            // lock-on label.
            data.lockOnTargetId = lockOnLabel == null ? -1 : (int) data.FollowTarget.position.x;

            // A destroyed spawner gets an empty label; otherwise a fixed text is shown.
            if (lockOnLabel == null)
                Debug.LogError($"lock on label i an orbit object marker is null for {data.MarkerName}, it can crash the game");
            else
                lockOnLabel.text = data.DataCarrier is Character_Spawner csp && csp.isDestroyed ? "" : "Pira";

            if (LockOn != null) LockOn.AddToClassList("marker-lock-on-target-enable");
        }

        public void DisablePersonLockLabel()
        {
            // SHOULD BE NEVER NEDED BECAUSE THE OUTLINE SHOULD RESET ITS SELF
        }

        /// <summary>
        /// A marker shows its marker name when one is set, for example in Init's failure log.
        /// </summary>
        public override string ToString()
        {
            if (data != null)
            {
                if (!string.IsNullOrEmpty(data.MarkerName))
                    return data.MarkerName;
            }

            return base.ToString();
        }

        public override void OnPlayerHover(bool state)
        {
            base.OnPlayerHover(state);
            // Leaving the marker destroys any tooltip the health bar opened.
            if (healthBar != null && state == false) healthBar.toolTip?.Destroy();
        }
    }
}
