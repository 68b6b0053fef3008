/*
 * Drives one player's HUD widget built from UI Toolkit elements. SetupVE finds the named child
 * elements inside a container. Init then subscribes handlers to the shared data's event variables,
 * and those handlers write into the found elements, so SetupVE has to run first. Visual states are
 * switched by passing the style-name constants to StateVE.SwitchState, and the rank label, health
 * bar and role icon are rewritten as new values arrive. Dispose removes the same five
 * subscriptions that Init added.
 */
using System;
using System.Numerics;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UIElements;
using SYSALIN.Ship;
using RenderSettings = UnityEngine.RenderSettings;
using SYSALIN.Client.PlayerData;
using SYSALIN.Ship.Hull;
using UI.Core;
using UI.MainHUD;
using DG.Tweening.Plugins.Options;

public partial class BasePlayerHUD : IDisposable
{
    [Header("Settings")]
    public float PercentThresholdOptimalHp;
    public float PercentThresholdMediumHp;

    /// <summary>
    /// These class names go to SwitchState or class-list calls. HEALTH_STATE_STYLE is the same
    /// prefix that UpdateHealthVisual builds by hand for its state names.
    /// </summary>
    public const string HEALTH_STATE_STYLE = "player-hud-health";
    public const string LEADER_STYLE = "player-hud__leader";
    public const string ROLE_STATE_STYLE = "coop-buddy-role-state";
    public const string STATUS_STATE_STYLE = "coop-buddy-status";
    public const string TALKING_STATE = "player-hud__talking";

    public UnityEngine.UIElements.Label rankLabel;

    /// <summary>
    /// Found under the name CONTEXT_ZONE. It receives the health-state switches and the captain and
    /// mute classes, and SetOptionButton searches it for the option buttons.
    /// </summary>
    public StateVE root; //context menu

    /// <summary>
    /// ToggleTalking, ChangeRole, UpdateRankVisuals and ToggleLeader all switch this one element
    /// among the talking, role and leader styles.
    /// </summary>
    public StateVE roleState; //coop-buddy-status-alt

    public VisualElement icon;

    public Button actionButton; //dropdown button

    public VisualElement actionPanel;

    public VisualElement healthBarProgress;

    public IconAnimator iconAnim;

    public SharedPlayerHUDData data;

    #region Initialization Methods
    /// <summary>
    /// Stores the data before subscribing, because ChangeRole and the role icon lookup read it back
    /// through the field.
    /// </summary>
    public void Init(SharedPlayerHUDData data)
    {
        this.data = data;

        this.data.OnCursorOut.SubscribeToAction(CursorOut);
        this.data.IsTalking.SubscribeToAction(ToggleTalking);

        this.data.Role.SubscribeToAction(ChangeRole);
        this.data.ProjectionColor.SubscribeToAction(UpdateProjectionColor);
        this.data.Rank.SubscribeToAction(SetRank);

        // Any EndgameRank above -1 counts as max rank. For example, 0 or 5 applies the leader
        // style and a yellow rank label, while -1 leaves both unchanged.
        UpdateRankVisuals(data.EndgameRank.Value > -1);
    }

    /// <summary>
    /// The argument is ignored, so every cursor-out event returns the root to the normal state.
    /// </summary>
    public void CursorOut(bool obj) => root.SwitchState(PlayerHUDWidget.NORMAL_STATE);

    /// <summary>
    /// roleState may be absent from the layout. When talking ends, the element goes back to the
    /// plain role style, which also drops any leader style it had.
    /// </summary>
    public void ToggleTalking(bool obj)
    {
        if (roleState != null)
            roleState.SwitchState(obj ? TALKING_STATE : ROLE_STATE_STYLE);
    }

    /// <summary>
    /// percentageValue is a fraction from 0 to 1. The tint that remains comes from DetermineColor,
    /// which receives true whenever the colour scheme is not Normal.
    /// </summary>
    public virtual void UpdateHealthVisual(float percentageValue)
    {
        ColorUtility.TryParseHtmlString("#C20000", out Color c);
        bool state = SettingsManager.Instance.GetCustomisationSettings().ColorScheme == ColorSchemeSetting.Normal;
        icon.style.unityBackgroundImageTintColor = state ? c : Color.white;
        icon.style.unityBackgroundImageTintColor = new StyleColor(DetermineColor(percentageValue, !state));
        // The fraction is scaled to a percentage height, so 0.42 gives a bar 42% tall.
        healthBarProgress.style.height = Length.Percent(percentageValue * 100f);

        // Prefixes the state returned by DetermineHealthState to pick the root's health state.
        root.SwitchState($"player-hud-health-{DetermineHealthState(percentageValue)}");
    }
    #endregion

    #region Setup
    /// <summary>
    /// Resets the role state first, which clears talking or leader styles. The captain class is set
    /// only for CAPTAIN. The role icon text comes from the data, and a TXT_RoleIcon label must
    /// exist under ROLE_STATE.
    /// </summary>
    public void ChangeRole(EPlayerRole role)
    {
        roleState.SwitchState(ROLE_STATE_STYLE);

        this.root.EnableInClassList("player-hud__captain", role == EPlayerRole.CAPTAIN);

        roleState.Q<UnityEngine.UIElements.Label>("TXT_RoleIcon").text = data.GetRoleIcon(role);
    }

    public void UpdateProjectionColor(ProjectionColorCosmetic preset)
    {
    }

    /// <summary>
    /// Only a missing CONTEXT_ZONE is logged. The other lookups are stored as found. The click
    /// handler is registered directly on BTN_Action.
    /// </summary>
    public virtual void SetupVE(UnityEngine.UIElements.VisualElement container)
    {
        root = container.Q<StateVE>("CONTEXT_ZONE");
        roleState = container.Q<StateVE>("ROLE_STATE");
        actionButton = container.Q<Button>("BTN_Action");
        actionPanel = container.Q<VisualElement>("Panel");
        icon = container.Q("Icon");
        healthBarProgress = container.Q<VisualElement>("healthbar-progress");
        rankLabel = container.Q<UnityEngine.UIElements.Label>("TXT_Rank");

        if (root == null)
            Debug.LogError($"Did not find player hud context button for UXML {data?.CloudId}");

        actionButton.MyRegisterCallback<ClickEvent>((_) => ToggleDropdown());
    }

    /// <summary>
    /// The format pads the number to at least two digits. For example, 7 becomes "07", 123 stays
    /// "123" and -3 becomes "-03".
    /// </summary>
    public void SetRank(int rank)
    {
        rankLabel.text = System.String.Format("{0:00}", rank);
    }

    /// <summary>
    /// An endgame rank of 0 shows the letter A. Every other value uses the same two-digit format as
    /// SetRank.
    /// </summary>
    public void SetEndgameRank(int endgameRank)
    {
        if(endgameRank == 0)
        {
            rankLabel.text = "A";
        }
        else
        {
            SetRank(endgameRank);
        }
    }

    /// <summary>
    /// Only the true case acts. Passing false neither removes the leader style nor resets a yellow
    /// label.
    /// </summary>
    public void UpdateRankVisuals(bool isMaxRank)
    {
        if (isMaxRank)
        {
            roleState.SwitchState(LEADER_STYLE); 
            // Copies the current style colour, changes only its value, then writes it back.
            StyleColor color = rankLabel.style.color;

            color.value = Color.yellow;
            rankLabel.style.color = color;
        }
    }

    #endregion

    #region Actions
    /// <summary>
    /// Flips the "out" class, then shows the leader style only when "out" is absent. The first
    /// click adds "out" and gives the role style, and the second click removes it and gives the
    /// leader style.
    /// </summary>
    public void ToggleDropdown()
    {
        actionButton.ToggleInClassList("out");

        ToggleLeader(!actionButton.ClassListContains("out"));
    }

    /// <summary>
    /// Searches under root rather than the container, so root must already be found. The button's
    /// click runs the given action, and the button is returned so callers can keep it.
    /// </summary>
    public Button SetOptionButton(string k, Action a)
    {
        Button button = root.Q<Button>(k);
        button.MyRegisterCallback<ClickEvent>((_) => a());

        return button;
    }

    public void UpdateProjection(ProjectionCosmetic projection)
    {
    }

    public void ToggleLeader(bool state)
    {
        roleState.SwitchState(state ? LEADER_STYLE : ROLE_STATE_STYLE);
    }
    #endregion

    /// <summary>
    /// The null-conditional calls mean Dispose does nothing if Init never stored data. The method
    /// is virtual so subclasses can add their own cleanup.
    /// </summary>
    public virtual void Dispose()
    {
        data?.OnCursorOut.UnsubscribeToAction(CursorOut);
        data?.IsTalking.UnsubscribeToAction(ToggleTalking);

        data?.Role.UnsubscribeToAction(ChangeRole);
        data?.ProjectionColor.UnsubscribeToAction(UpdateProjectionColor);
        data?.Rank.UnsubscribeToAction(SetRank);
    }
}
