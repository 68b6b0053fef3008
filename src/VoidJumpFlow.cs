/*
 * Drives the void jump markers and selection panel from three inputs: the active interaction mode,
 * the ship's jump state reported by Status, and the target sector pushed through
 * RemoteEventSystem.RaceplotEvents. Each input updates the stored state and then calls
 * UpdateVisual, which enables or disables the two FlowMarker components. A FlowMarker adds its
 * marker to the on-screen markers when enabled and removes it when disabled. A new target sector
 * also fills the panel's label with the sector's localized name and shows the panel through
 * VoidJumpFlowUIController.
 */
using BufferedEvents;
using Client.Player.Interactions;
using SYSALIN.Client.Player.Interactions;
using SYSALIN.Client.UI;
using SYSALIN.Space;
using SYSALIN.UI;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using UI;
using UI.ObjectMarker;
using static UI.ObjectMarker.ObjectMarkerData;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UIElements;
using BuildConfig = SYSALIN.BuildConfig;
using Gameplay.Ship.VoidJump;
using Sirenix.Serialization;
using UnityEngine.Localization;
using UnityEngine.UIElements.Experimental;
using Object = UnityEngine.Object;

public class VoidJumpFlow : MonoBehaviour
{
    public FlowMarker AstralMapMarker;
    public FlowMarker VoidJumpLeverMarker;

    public GameSessionSector targetSector;

    public VoidJumpFlowUIController uiController;
    public VoidJumpState jumpState;

    /// <summary>
    /// True only while the jump is Active; Completed, Unset and Ready clear it, and any other state
    /// leaves it as it was.
    /// </summary>
    public bool terminalInUse;

    public void Start()
    {
        // Both markers start enabled and stay that way until the first input calls UpdateVisual.
        if (AstralMapMarker != null)
        {
            AstralMapMarker.Relocalize(LocalizationUtilities.ActiveLocale.Value);
            AstralMapMarker.enabled = true;
        }

        if (VoidJumpLeverMarker != null)
        {
            VoidJumpLeverMarker.Relocalize(LocalizationUtilities.ActiveLocale.Value);
            VoidJumpLeverMarker.enabled = true;
        }

        this.uiController = new VoidJumpFlowUIController();
        // The jump panel is this object's UI document (VoidJumpFlow.uxml).
        UIDocument document = GetComponent<UIDocument>();
        if (document != null)
        {
            this.uiController.root = document.rootVisualElement.Q("voidflow");
            this.uiController.selectionLabel = document.rootVisualElement.Q<Label>("selection");
        }

        Toast.RegisterInteractionModeEnter(new Toast.Position()
        {
            localAnchor = new Vector2(.8f, .8f),
            pivot = new Vector2(0, 0)
        }, InteractionMode.VirtualRealityWorldNav, "New Flow Alert", "1 New VoidJump Flow Acquired", Toast.GetCategoryColor(Toast.ColorType.Blue.ToString()), 10);
        // Each of these handlers ends in UpdateVisual or in marker relocalization, so the markers
        // follow changes to mode, jump state, target and language.
        InteractionManager.ActiveMode.ValueChanged += OnInteractionModeChanged;
        GameObject.FindAnyObjectByType<Status>().RegisterStateChangedEvent(this.StateChanged);

        RemoteEventSystem.RaceplotEvents += this.OnSectorTargetChange;
        LocalizationUtilities.ActiveLocale.ValueChanged += Relocalize;
    }

    public void Relocalize(Locale locale)
    {
        if (AstralMapMarker != null) AstralMapMarker.Relocalize(locale);

        if (VoidJumpLeverMarker != null)VoidJumpLeverMarker.Relocalize(locale);
        
    }

    public void OnInteractionModeChanged(InteractionMode mode)
    {
        this.UpdateVisual();
    }

    public void StateChanged(PlayerControlledShip ship, VoidJumpState nextState, VoidJumpState previousState)
    {
        Debug.Log($"OnVoidJumpFlowStateChanged: {nextState}");
        // Stored before UpdateVisual so the marker checks see the new state.
        this.jumpState = nextState;
        this.UpdateVisual();
        switch (nextState)
        {
            case VoidJumpState.Active:
            {
                this.terminalInUse = true;
                break;
            }

            case VoidJumpState.Completed:
            {
                this.terminalInUse = false;
                break;
            }

            case VoidJumpState.Unset:
            case VoidJumpState.Ready:
            {
                this.terminalInUse = false;

                break;
            }
        }
    }

    public void OnSectorTargetChange(GameSessionSector sector)
    {
        this.targetSector = sector;

        // A null sector clears the target but leaves jumpState unchanged; only a non-null sector
        // sets Ready, shows its name and shows the panel.
        if (targetSector != null)
        {
            this.jumpState = VoidJumpState.Ready;
            this.SetUp();
            // Does nothing if the panel is already shown. Otherwise the panel becomes visible and
            // fully opaque at once, since showing with instant false sets opacity to 1 before the
            // fade is scheduled.
            this.uiController.Toggle(true, false);
        }

        this.UpdateVisual();
    }

    public void SetUp()
    {
        uiController.DisplaySector(targetSector);

        this.UpdateVisual();
    }

    public void UpdateVisual()
    {
        // The two markers never show together: the astral map needs jumpState Unset, and the lever
        // needs any other state.
        if (this.AstralMapMarker != null)
        {
            if (ShouldShowAstralMapMarker())
            {
                AstralMapMarker.enabled = true;
            }
            else
            {
                AstralMapMarker.enabled = false;
            }
        }


        if (VoidJumpLeverMarker != null)
        {
            if (ShouldShowLeverMarker())
            {
                VoidJumpLeverMarker.enabled = true;
            }
            else
            {
                VoidJumpLeverMarker.enabled = false;
            }
        }
    }

    public bool ShouldShowLeverMarker()
    {
        // Guides see the lever in world navigation mode and everyone else in mech navigation mode.
        // Example: a non-guide in mech navigation sees the lever once a target arrives and the
        // state becomes Ready.
        if (Client.Player.Character.Character.isGuide)
        {
            return (InteractionManager.ActiveMode.Value == InteractionMode.VirtualRealityWorldNav &&
                    jumpState != VoidJumpState.Unset);
        }
        else
        {
            return (InteractionManager.ActiveMode.Value == InteractionMode.VirtualRealityMechNav &&
                    jumpState != VoidJumpState.Unset);
        }
    }

    public bool ShouldShowAstralMapMarker()
    {
        if (Client.Player.Character.Character.isGuide)
        {
            // Shown only before a jump has started and before any target sector is set. Example: a
            // non-guide in mech navigation with state Unset and no target sees it.
            return (InteractionManager.ActiveMode.Value == InteractionMode.VirtualRealityWorldNav &&
                (jumpState == VoidJumpState.Unset && targetSector == null));
        }
        else
        {
            return (InteractionManager.ActiveMode.Value == InteractionMode.VirtualRealityMechNav &&
                (jumpState == VoidJumpState.Unset && targetSector == null));
        }
        
    }

    public bool ShouldShowUI()
    {
        return (InteractionManager.ActiveMode.Value == InteractionMode.VirtualRealityWorldNav ||
                InteractionManager.ActiveMode.Value == InteractionMode.VirtualRealityMechNav);
    }

    public void OnDestroy()
    {
        // Disabling the markers removes them from the on-screen markers through
        // FlowMarker.OnDisable.
        if (AstralMapMarker != null) AstralMapMarker.enabled = false;
        if (VoidJumpLeverMarker != null) VoidJumpLeverMarker.enabled = false;

        InteractionManager.ActiveMode.ValueChanged -= OnInteractionModeChanged;
        RemoteEventSystem.RaceplotEvents -= this.OnSectorTargetChange;
        LocalizationUtilities.ActiveLocale.ValueChanged -= Relocalize;
    }
}

public class VoidJumpFlowUIController
{
    public VisualElement root;

    public Label selectionLabel;

    public const string VOIDFLOW_SHOWN = "voidflow__shown";
    
    public bool IsShown;

    /// <summary>
    /// The current schedule in charge of animating our root element.
    /// </summary>
    public IVisualElementScheduledItem CurrentRootSchedule;

    /// <summary>
    /// Updates only the flag; the element's style is not touched.
    /// </summary>
    public void ToggleShow(bool state)
    {
        if (this.IsShown == state) return;

        this.IsShown = state;
    }

    public void Toggle(bool state, bool instant)
    {
        // Repeated calls with the current state return early, so a fade that is already running is
        // not restarted.
        if (this.IsShown == state) return;

        this.IsShown = state;

        if (instant)
        {
            // Stops any running fade so it cannot overwrite the values set below.
            this.CurrentRootSchedule?.Pause();

            if (state == true)
            {
                root.style.visibility = Visibility.Visible;
                root.style.opacity = 1f;
                root.pickingMode = PickingMode.Position;
            }
            else
            {
                root.style.visibility = Visibility.Hidden;
                root.style.opacity = 0f;
                root.pickingMode = PickingMode.Ignore;
            }

            this.CurrentRootSchedule?.Pause();
        }
        else
        {
            if (state == true)
            {
                root.style.visibility = Visibility.Visible;
                root.style.opacity = 1f;
                root.pickingMode = PickingMode.Position;
            }

            this.CurrentRootSchedule?.Pause();
            // Each tick moves opacity 3% of the remaining way toward the target and stops once the
            // value rounds to the target at two decimals. Example: hiding from 1 takes about 174
            // ticks, since 0.97 to the power n drops below 0.005 near n = 174. Only then is the
            // panel hidden and made unpickable.
            this.CurrentRootSchedule = root.schedule.Execute(() =>
            {
                root.style.opacity = Mathf.Lerp(root.style.opacity.value, state == true ? 1 : 0, 0.03f);

                if (Mathf.Round(root.style.opacity.value * 100f) / 100f == (state ? 1 : 0))
                {
                    if (state == false)
                    {
                        root.style.visibility = Visibility.Hidden;
                        root.style.opacity = 0f;
                        root.pickingMode = PickingMode.Ignore;
                    }
                    
                    CurrentRootSchedule.Pause();
                }
            }).Every(1);
        }
        
        
    }

    public void DisplaySector(GameSessionSector sector)
    {
        // Looks up the key ui-mission-<id>-name, for example ui-mission-3-name for id 3; a missing
        // entry leaves the label empty.
        this.selectionLabel.text = Tables.LocalizationTables.uiMissions.GetEntry($"ui-mission-{sector.id}-name")?.GetLocalizedString() ?? $"";
    }
}
