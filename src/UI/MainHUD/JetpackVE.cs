/*
 * A UI Toolkit element that drives a jetpack HUD. Its state lives in EventVariables, and the
 * constructor subscribes each one to a handler that turns the value into USS classes, display
 * flags or a width on child elements. UXML attributes seed those variables through SetNoNotify.
 * Border, MovementFeedback and DashBar are looked up by name only when the element attaches to a
 * panel, and until then the null checks in SetDisplay and SetDashBarWidth make handlers skip them.
 * Warnings are an int bit mask that WarningClasses maps to class names, and coroutines run the
 * blinking and the thrust-line sweeps.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.MainHUD
{
    public class JetpackVE : StateVE
    {
        /// <summary>
        /// Each warning flag is paired with the USS class that OnWarningSet switches on this
        /// element. A flag with no entry here gets no class and so shows nothing.
        /// </summary>
        public readonly StyleFlagDictionary<JetpackWarnings> WarningClasses = new()
        {
            { JetpackWarnings.Overspeed, "overspeed" },
            { JetpackWarnings.ExceedingLimits, "boundry" },
            { JetpackWarnings.Power, "power" },
        };

        /// <summary>
        /// These are child element names that Setup queries. Renaming the element in UXML without
        /// changing the constant leaves the matching field null.
        /// </summary>
        public const string LINES_BORDER = "LinesBorder";
        public const string MOVEMENT_FEEDBACK = "MovementFeedback";
        public const string DASH_BAR = "DashBar";

        /// <summary>
        /// These are class names added to or removed from this element itself.
        /// </summary>
        public const string HIDDEN = "jetpack-hidden";
        public const string MODE = "jetpack-mode";
        public const string WARNING = "jetpack-warning";
        public const string COLOR_OVERRIDE = "jetpack-color-override";
        public const string PEACE = "jetpack-peaceful";
        public const string FLYING = "jetpack-flying";
        public const string BLINK = "jetpack-blink";
        /// <summary>
        /// Despite their class-like form, the THRUST_* strings are passed to Q as element names.
        /// Each one must match the name of one thrust-line element.
        /// </summary>
        public const string THRUST_X_POS = "jetpack-thrust-x-pos";
        public const string THRUST_X_NEG = "jetpack-thrust-x-neg";
        public const string THRUST_Y_POS = "jetpack-thrust-y-pos";
        public const string THRUST_Y_NEG = "jetpack-thrust-y-neg";
        public const string THRUST_Z_POS = "jetpack-thrust-z-pos";
        public const string THRUST_Z_NEG = "jetpack-thrust-z-neg";
        public const string JETPACK_WARNING_HIDDEN = "jetpack-warning-hidden";
        public const string JetpackOutsideShip = "jetpack-outside-ship";

        /// <summary>
        /// The warning box: hidden by JETPACK_WARNING_HIDDEN, its label tells the warning.
        /// </summary>
        public class JetpackWarningVE : VisualElement
        {
            /// <summary>
            /// The label is created with the box and added as its only child in the constructor.
            /// </summary>
            public Label text = new Label();

            public JetpackWarningVE()
            {
                AddToClassList(WARNING);
                Add(text);
            }
        }

        public JetpackWarningVE warning = new JetpackWarningVE();

        /// <summary>
        /// False until a HUD state has been set for the first time.
        /// </summary>
        public bool HUDInitialized { get; set; }

        public VisualElement Border;
        public VisualElement MovementFeedback;
        public VisualElement DashBar;
        /// <summary>
        /// This is the dash fill as a fraction. SetDashBarWidth clamps it to 0..1 before converting
        /// it to a percentage width.
        /// </summary>
        public EventVariable<float> DashPercent = new();
        public EventVariable<HUDState> HUDState = new();
        public EventVariable<ColorOverride> ColorOverride = new();
        /// <summary>
        /// This holds the JetpackWarnings flags as a plain int mask. SetWarning edits it bit by
        /// bit, and every change reaches OnWarningSet through the subscription.
        /// </summary>
        public EventVariable<int> _warnings = new();
        /// <summary>
        /// When true, SetBlinkState adds HIDDEN to this element, and when false it removes it.
        /// </summary>
        public EventVariable<bool> _blinkState = new(false);

        /// <summary>
        /// These map UXML attributes onto the element's EventVariables when the element is built
        /// from a document.
        /// </summary>
        public new class UxmlTraits : VisualElement.UxmlTraits
        {
            public UxmlEnumAttributeDescription<HUDState> HUD_State = new() { name = "hud-state" };
            public UxmlEnumAttributeDescription<ColorOverride> Color_Override = new() { name = "color-override" };
            public UxmlEnumAttributeDescription<JetpackWarnings> Warning_Show = new() { name = "warning-show" };
            public UxmlIntAttributeDescription Dash_Percent = new() { name = "dash-percent" };
            public UxmlBoolAttributeDescription Blink_State = new() { name = "blink-state" };

            public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
            {
                base.Init(ve, bag, cc);

                // This removes every class on the element, including any that base.Init applied
                // from the UXML class attribute. The values below are then stored with
                // SetNoNotify, so the handlers do not run here.
                ve.ClearClassList();

                (ve as JetpackVE).DashPercent.SetNoNotify(Dash_Percent.GetValueFromBag(bag, cc));
                (ve as JetpackVE).HUDState.SetNoNotify(HUD_State.GetValueFromBag(bag, cc));
                (ve as JetpackVE).ColorOverride.SetNoNotify(Color_Override.GetValueFromBag(bag, cc));
                (ve as JetpackVE)._warnings.SetNoNotify((int)Warning_Show.GetValueFromBag(bag, cc));
                (ve as JetpackVE)._blinkState.SetNoNotify(Blink_State.GetValueFromBag(bag, cc));
            }
        }

        public JetpackVE()
        {
            // Setup runs on every AttachToPanelEvent. Detaching and re-attaching therefore looks
            // the child elements up again.
            RegisterCallback<AttachToPanelEvent>(Setup);

            // Each variable is bound to its handler at construction. Later assignments to Value
            // re-apply the visuals.
            HUDState.SubscribeAndCall(SetHUDState);
            DashPercent.SubscribeAndCall(SetDashBarWidth);
            ColorOverride.SubscribeAndCall(SetColorOverride);
            _warnings.SubscribeAndCall(OnWarningSet);
            _blinkState.SubscribeAndCall(SetBlinkState);
        }

        #region Visual Stuff

        public void SetActive(bool active)
        {
        }

        /// <summary>
        /// This reports the display state of the parent element, not of this element.
        /// </summary>
        public bool IsActive() { return parent.GetDisplay(); }

        /// <summary>
        /// Q returns the first descendant with the given name, or null. A missing child leaves its
        /// field null and the setters below ignore it.
        /// </summary>
        public void Setup(AttachToPanelEvent evt)
        {
            Border = this.Q(LINES_BORDER);
            MovementFeedback = this.Q(MOVEMENT_FEEDBACK);
            DashBar = this.Q(DASH_BAR);
        }

        /// <summary>
        /// This empties the dash bar, shows the feedback and the border, and re-applies the current
        /// colour override. It leaves the HUD state, the warnings and the blink state as they are.
        /// </summary>
        public void ResetHUD()
        {
            SetDashBarWidth(0);
            SetDisplay(MovementFeedback, true);
            SetDisplay(Border, true);
            SetColorOverride(ColorOverride.Value);
        }

        /// <summary>
        /// The null check lets callers pass the result of a Q lookup directly.
        /// </summary>
        public void SetDisplay(VisualElement element, bool active)
        {
            if (element == null) return;
            element.SetDisplay(active);
        }
        public void SetDashBarWidth(float percent)
        {
            // Mathf.Clamp01 keeps the width between 0% and 100%. For example, 0.35 becomes 35%,
            // 1.4 becomes 100% and -0.2 becomes 0%.
            if (DashBar != null) DashBar.style.width = new Length(Mathf.Clamp01(percent) * 100, LengthUnit.Percent);
        }

        /// <summary>
        /// HUDInitialized is set on every call, whatever the value. Only Alwaysvisible shows the
        /// feedback and the border, and an enum value not listed in the cases leaves both as they
        /// were.
        /// </summary>
        public void SetHUDState(HUDState state)
        {
            HUDInitialized = true;
            switch (state)
            {
                case UI.MainHUD.HUDState.Alwaysvisible:
                    SetDisplay(MovementFeedback, true);
                    SetDisplay(Border, true);
                    break;
                case UI.MainHUD.HUDState.VisibleOnDash:
                    SetDisplay(MovementFeedback, false);
                    SetDisplay(Border, false);
                    break;
                case UI.MainHUD.HUDState.Alwayshidden:
                    SetDisplay(MovementFeedback, false);
                    SetDisplay(Border, false);
                    break;
            }
        }

        /// <summary>
        /// Every value other than Default adds the same single class. Which override is active is
        /// not told apart here.
        /// </summary>
        public void SetColorOverride(ColorOverride state)
        {
            switch (state)
            {
                case UI.MainHUD.ColorOverride.Default:
                    EnableInClassList(COLOR_OVERRIDE, false);
                    break;

                default:
                    EnableInClassList(COLOR_OVERRIDE, true);
                    break;
            }
        }

        ///////////////////
        /// warning methods
        ///////////////////
        public void OnWarningSet(int warnings)
        {
            // Each listed flag's class is enabled exactly when its bit is set. For example, a mask
            // holding Overspeed and Power turns on "overspeed" and "power" and turns off
            // "boundry".
            foreach (var (w, cn) in WarningClasses)
            {
                EnableInClassList(cn, (warnings & (int) w) != 0);
            }
        }

        /// <summary>
        /// This is a read-modify-write on the mask. For example, clearing bit 4 from 0b101 gives
        /// 0b001. Assigning Value, unlike SetNoNotify, is the path that reaches OnWarningSet.
        /// </summary>
        public void SetWarning(JetpackWarnings warning, bool state)
        {
            var warningsToCheck = _warnings.Value;
            if (state) warningsToCheck |= (int) warning;
            else warningsToCheck &= ~(int) warning;

            _warnings.Value = warningsToCheck;
        }

        /// <summary>
        /// This is true if any bit of the given value is set. A combined flag value therefore
        /// matches when any of its parts is set.
        /// </summary>
        public bool GetWarning(JetpackWarnings warning)
        {
            return (_warnings.Value & (int) warning) != 0;
        }

        /// <summary>
        /// Each call looks the six lines up by name again, and any missing ones are skipped.
        /// </summary>
        public void DisableAllMovementLines()
        {
            SetDisplay(this.Q<VisualElement>(THRUST_X_POS), false);
            SetDisplay(this.Q<VisualElement>(THRUST_X_NEG), false);
            SetDisplay(this.Q<VisualElement>(THRUST_Y_POS), false);
            SetDisplay(this.Q<VisualElement>(THRUST_Y_NEG), false);
            SetDisplay(this.Q<VisualElement>(THRUST_Z_POS), false);
            SetDisplay(this.Q<VisualElement>(THRUST_Z_NEG), false);
        }

        /// <summary>
        /// This runs forever, toggling BLINK once every blinkSpeed seconds. The owner has to stop
        /// the coroutine to end the blinking, and the class may be left on or off at that point.
        /// </summary>
        public IEnumerator AnimateBlinks(float blinkSpeed)
        {
            while (true)
            {
                yield return this.AnimateClassToggle(BLINK, blinkSpeed);
                yield return this.AnimateClassToggle(BLINK, blinkSpeed);
                yield return this.AnimateClassToggle(BLINK, blinkSpeed);
            }

        }

        /// <summary>
        /// A true value hides the HUD by adding HIDDEN, and false removes it.
        /// </summary>
        public void SetBlinkState(bool state)
        {
            EnableInClassList(HIDDEN, state);
        }

        /// <summary>
        /// The elements are captured once, when the coroutine starts. Each cycle lights them one at
        /// a time in this order for interval seconds, then pauses for delay. For example, an
        /// interval of 0.1 and a delay of 0.5 give a 1.1 s cycle, and a missing element still costs
        /// its interval.
        /// </summary>
        public IEnumerator AnimateDirectionLines(float delay, float interval)
        {
            var v = new VisualElement[]
            {
                this.Q<VisualElement>(THRUST_X_POS),
                this.Q<VisualElement>(THRUST_X_NEG),
                this.Q<VisualElement>(THRUST_Y_POS),
                this.Q<VisualElement>(THRUST_Y_NEG),
                this.Q<VisualElement>(THRUST_Z_POS),
                this.Q<VisualElement>(THRUST_Z_NEG)
            };
            while (true)
            {
                foreach (var ve in v)
                {
                    SetDisplay(ve, true);
                    yield return WaitForSecondsCache.Wait(interval);
                    SetDisplay(ve, false);
                }

                yield return WaitForSecondsCache.Wait(delay);
            }
        }

        /// <summary>
        /// A dead zone of ±0.1 applies on each axis. For example, thrust (0.5, -0.05, -0.3) shows
        /// X_POS and Z_NEG and hides both Y lines. The two lines of one axis are never shown
        /// together.
        /// </summary>
        public void UpdateMovementFeedback(Vector3 thrust)
        {
            SetDisplay(this.Q<VisualElement>(THRUST_X_POS), thrust.x > .1f);
            SetDisplay(this.Q<VisualElement>(THRUST_X_NEG), thrust.x < -.1f);
            SetDisplay(this.Q<VisualElement>(THRUST_Y_POS), thrust.y > .1f);
            SetDisplay(this.Q<VisualElement>(THRUST_Y_NEG), thrust.y < -.1f);
            SetDisplay(this.Q<VisualElement>(THRUST_Z_POS), thrust.z > .1f);
            SetDisplay(this.Q<VisualElement>(THRUST_Z_NEG), thrust.z < -.1f);
        }

        /// <summary>
        /// Turns the HUD's line border to the given angle in degrees.
        /// </summary>
        public void SetHUDRotation(float angle)
        {
            // The rotation applies only to the border element, and it is skipped until Setup has
            // found that element.
            if (Border != null)
                Border.style.rotate = new StyleRotate(new Rotate(new Angle(angle, AngleUnit.Degree)));
        }

        /// <summary>
        /// Horizontal feedback is the X and Z thrust lines.
        /// </summary>
        public void SetHorizontalFeedbackVisibility(bool visible)
        {
            SetDisplay(this.Q<VisualElement>(THRUST_X_POS), visible);
            SetDisplay(this.Q<VisualElement>(THRUST_X_NEG), visible);
            SetDisplay(this.Q<VisualElement>(THRUST_Z_POS), visible);
            SetDisplay(this.Q<VisualElement>(THRUST_Z_NEG), visible);
        }

        /// <summary>
        /// Vertical feedback is the Y thrust lines.
        /// </summary>
        public void SetVerticalFeedbackVisibility(bool visible)
        {
            SetDisplay(this.Q<VisualElement>(THRUST_Y_POS), visible);
            SetDisplay(this.Q<VisualElement>(THRUST_Y_NEG), visible);
        }

        /// <summary>
        /// Switches the class on or off, then waits seconds before the next step.
        /// </summary>
        public IEnumerator AnimateClassToggle(string className, float seconds)
        {
            // AnimateBlinks uses this as one step: a flip followed by a wait.
            ToggleInClassList(className);
            yield return WaitForSecondsCache.Wait(seconds);
        }

        #endregion
    }
}
