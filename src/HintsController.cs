/*
 * Chooses which hint to display and keeps at most one shown, in shownHint. Start registers each
 * hint's trigger condition and subscribes to it, and any condition change reruns UpdateHintToShow.
 * That method revalidates the shown hint or picks the first eligible hint in Hints list order.
 * ShowHint and HideHint raise PlayerHintRequested, enable or disable the hint's context builder
 * and record UI metrics. A hint with context info can push the shown one onto stackedHints, and
 * hiding the shown hint pops the top entry and retries it.
 */
using System.Collections.Generic;
using Client.Player.Interactions;
using SYSALIN.Game.Player;
using System;
using SYSALIN.Game.Scenarios.Conditions;
using System.Collections;
using UnityEngine;
using DG.Tweening;
using Client;
using Sirenix.Utilities;
using UnityEngine.InputSystem;
using SYSALIN;
using SYSALIN.GameLoopStateMachine;
using Opsive.UltimateCharacterController.Traits;
using static SYSALIN.Game.Scenarios.Classifier;

#pragma warning disable 0168
#pragma warning disable 0219

public class HintsController : MonoBehaviour
{
    public InputActionReference DismissHintActionRef;
    public static HintsController Instance { get; set; }

    /// <summary>
    /// A default value, with a null Hint, means no hint is shown; RemainingTime is set from
    /// ShowDuration.
    /// </summary>
    public struct HintInfo
    {
        public Hint Hint;
        public float RemainingTime;
    }

    public HintInfo shownHint;
    public float lastHintShowTimestamp = 0.0f;
    public List<Hint> Hints;
    public Stack<HintInfo> stackedHints = new Stack<HintInfo>();

    /// <summary>
    /// Seconds that must pass after lastHintShowTimestamp, compared with Time.time, before a new
    /// hint is picked.
    /// </summary>
    public const float COOLDOWN_BETWEEN_HINTS = 0.5f;

    public RepeatEventScheduler.RepeatEventHandle activeHintCheckHandle;
    public bool animationFinishedPlaying;
    public float LastHiddenHintTimeStamp = 0;

    #region Custom Editors

    public void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Conditions are activated right away, but the settings subscription waits, one frame at a
    /// time, until the player settings manager exists. Hints sharing one condition object leave the
    /// dictionary entry to the later hint.
    /// </summary>
    public IEnumerator Start()
    {
        hintConditions = new Dictionary<AbstractScenarioClassifierCondition, Hint>();
        stackedHints ??= new Stack<HintInfo>();
        foreach (var hint in Hints)
        {
            if (hint.TriggerCondition == null)
                continue;
            hintConditions[hint.TriggerCondition] = hint;
            hint.TriggerCondition.OnConditionChanged += TriggerConditionChanged;
            hint.TriggerCondition.Activate();
        }
        var playerSettingsMgr = Common.GetPlayerSettingsManager();
        while (playerSettingsMgr == null)
        {
            yield return null;
            playerSettingsMgr = Common.GetPlayerSettingsManager();
        }
        playerSettingsMgr.OnSettingsChanged += OnSettingsChanged;

    }

    public void OnEnable()
    {
        if (DismissHintActionRef != null)
        {
            DismissHintActionRef.action.performed += DismissHint;
        }
    }

    public void DismissHint(InputAction.CallbackContext obj)
    {
        RequestHideHint();
    }

    public void RequestHideHint()
    {
        if (shownHint.Hint != null)
        {
            HideHint(shownHint.Hint);
        }
    }

    /// <summary>
    /// Passes no old state; OnLocalGameStateChanged only rechecks whether hints are enabled.
    /// </summary>
    public void OnSettingsChanged()
    {
        OnLocalGameStateChanged(null, GameManager.Instance.CurrentState);
    }

    public void OnLocalGameStateChanged(IState oldstate, IState newstate)
    {
        if (!HintsEnabled())
        {
            RequestHideHint();
        }
    }

    //ConditionsIteration
    public Dictionary<AbstractScenarioClassifierCondition, Hint> hintConditions;

    [System.NonSerialized]
    public bool ForceDisableHints;

    #endregion

    /// <summary>
    /// The arguments are ignored: any change re-evaluates the whole list, unless ForceDisableHints
    /// is set, in which case the current hint is hidden instead.
    /// </summary>
    public void TriggerConditionChanged(AbstractScenarioClassifierCondition abstractScenarioClassifierCondition, bool triggerActivated, ClassifierContext classifierContext)
    {
        if (ForceDisableHints)
        {
            RequestHideHint();
            return;
        }
        UpdateHintToShow();
    }

    public void UpdateHintToShow()
    {
        // A dead player hides the current hint and picks none.
        if (SYSALIN.Common.GetPlayerState() == PlayerManager.PlayerState.Dead)
        {
            RequestHideHint();
            return;
        }

        // List order is priority, so the first eligible hint wins. While a hint is shown, a toast
        // or its condition turning false hides it; otherwise the loop stops at it, so no other
        // hint starts. With lastHintShowTimestamp at 0, hints can be picked once Time.time passes
        // 0.5.
        foreach (var hint in Hints)
        {
            if (shownHint.Hint != null)
            {
                {
                    if (ToastMessagesController.Instance.ToastMessagesCurrentlyShown)
                    {
                        RequestHideHint();
                        return;
                    }
                    if (shownHint.Hint.TriggerCondition.CheckCondition(GameContext.Default) == false)
                    {
                        RequestHideHint();
                        return;
                    }

                }
            }

            if (shownHint.Hint == null
                && lastHintShowTimestamp + COOLDOWN_BETWEEN_HINTS < Time.time)
            {
                if (ShouldShowHint(hint))
                {
                    TryShowHint(hint);
                    break;
                }
            }
            else if (shownHint.Hint == hint)
            {
                break;
            }
        }
    }

    /// <summary>
    /// With nothing shown, the hint is shown at once. With a hint already shown and this hint's
    /// condition true, a hint without context info replaces it directly. A hint with context info
    /// does nothing if it is already stacked or shares the shown hint's BaseContextInfo; otherwise
    /// it stashes the shown hint.
    /// </summary>
    public void TryShowHint(Hint hint)
    {
        // hint is now visible
        if (shownHint.Hint != null)
        {
            if (hint.TriggerCondition.CheckCondition(GameContext.Default) == true && hint.ContextInfo == null)
            {
                ShowHint(new HintInfo
                {
                    Hint = hint,
                    RemainingTime = hint.ShowDuration
                });
            }
            else
            if (hint.TriggerCondition.CheckCondition(GameContext.Default) == true && hint.ContextInfo != null)
            {
                if (HintStashed(hint) == true)
                {
                }
                else
                if (hint.ContextInfo != null && shownHint.Hint.ContextInfo != null && shownHint.Hint.ContextInfo.BaseContextInfo == hint.ContextInfo.BaseContextInfo)
                {

                }
                else
                {
                    StashCurrentHint();
            }
        }
        }
        else
        {
            ShowHint(new HintInfo
            {
                Hint = hint,
                RemainingTime = hint.ShowDuration
            });
        }
    }

    public bool HintStashed(Hint hint)
    {
        foreach (var hintInfo in stackedHints)
        {
            if (hintInfo.Hint == hint)
                return true;

        }
        return false;
    }

    /// <summary>
    /// Pushes before hiding, so HideHint finds stackedHints non-empty and passes its top entry to
    /// TryShowHint.
    /// </summary>
    public void StashCurrentHint()
    {
        stackedHints.Push(shownHint);
        HideHint(shownHint.Hint);
    }

    /// <summary>
    /// uiName reads "Base - Name" from the context info, or else the asset name, and metrics are
    /// recorded only when the UI metrics instance exists. The context builder is enabled with this
    /// controller as owner, matching DisableContextBuilder(this) in HideHint.
    /// </summary>
    public void ShowHint(HintInfo hintInfo)
    {
        shownHint = hintInfo;
        var uiName = hintInfo.Hint.ContextInfo != null ? $"{hintInfo.Hint.ContextInfo.BaseContextInfo} - {hintInfo.Hint.ContextInfo.ContextInfoName}" : hintInfo.Hint.name;


        if (DoubleDip.Metric.UserMetrics_UI.Instance != null)
        {
            var parameters = new Dictionary<string, string>();
            if (hintInfo.Hint.ContextInfo != null)
                parameters["context_guid"] = hintInfo.Hint.ContextInfo.BaseContextInfo.assetGuid.ToString();
            DoubleDip.Metric.UserMetrics_UI.Instance.RecordUI("showHint", uiName, 0, parameters);
            DoubleDip.Metric.UserMetrics_UI.Instance.SetChainActive(true);
        }
        animationFinishedPlaying = false;

        if (shownHint.Hint.ContextInfo != null)
        {
			shownHint.Hint.ContextInfo.ContextInfoPriority = ContextInfo.ContextPriority.Hint;
			shownHint.Hint.ContextInfo.EnableContextBuilder(this);
        }
        Events.CharacterEvents.PlayerHintRequested.Invoke(true, shownHint.Hint.ContextInfo);
        // Counts this show toward the session and lifetime limits.
        UpdateHintShownStatus(shownHint.Hint);
    }

    public void HideHint(Hint hint)
    {

        if (hint.ContextInfo != null)
        {
			hint.ContextInfo.DisableContextBuilder(this);
        }
        Events.CharacterEvents.PlayerHintRequested.Invoke(false, hint.ContextInfo);
        var uiName = hint.ContextInfo != null ? $"{hint.ContextInfo.BaseContextInfo} - {hint.ContextInfo.ContextInfoName}" : hint.name;

        if (DoubleDip.Metric.UserMetrics_UI.Instance != null)
        {
            var parameters = new Dictionary<string, string>();
            if (hint.ContextInfo != null)
                parameters["context_guid"] = hint.ContextInfo.BaseContextInfo.assetGuid.ToString();
            DoubleDip.Metric.UserMetrics_UI.Instance.RecordUI("hideHint", uiName, 0, parameters);
            DoubleDip.Metric.UserMetrics_UI.Instance.SetChainActive(false);
        }

        // Every call stamps the hide time, but only hiding the shown hint clears shownHint and
        // brings back a stacked hint.
        LastHiddenHintTimeStamp = Time.time;
        if (hint == shownHint.Hint)
        {
            shownHint = default(HintInfo);

            if (stackedHints.Count > 0)
            {
                var nextHintInfo = stackedHints.Pop();
                TryShowHint(nextHintInfo.Hint);
        }
    }
    }

    /// <summary>
    /// All four must hold: hints enabled in settings, the condition true now, the hint not recorded
    /// as seen for a lifetime, and fewer shows this session than the maximum. For example, a
    /// maximum of 2 allows shows at counts 0 and 1.
    /// </summary>
    public bool ShouldShowHint(Hint hint)
    {
        return HintsEnabled() &&
            hint.TriggerCondition.CheckCondition(GameContext.Default) == true && //just check the predicate itself
			!HintAlreadySeenInLifetime(hint) &&
			hint.TimesSeenThisPlaysession < hint.MaxNumberShowsPerPlaysession;
    }

    /// <summary>
    /// False when SettingsManager is missing; otherwise the toggle's value id must be exactly "On".
    /// </summary>
    public bool HintsEnabled()
    {
        return SettingsManager.Instance != null &&
               SettingsManager.Instance.GetSetting(SettingsId.Gameplay_ToggleHints).CurrentValueID == "On";
    }

    public bool HintAlreadySeenInLifetime(Hint hint)
    {
        return MetaStateManager.Instance.CurrentProgression.HintsSeen.Contains(hint.ContainerGuid.guidWidth);
    }

    /// <summary>
    /// Keeps HintsSeen in step with ShowOnceInLifetime. Once-only hints have their guid added on
    /// the first show, so HintAlreadySeenInLifetime blocks them from then on; other hints have it
    /// removed.
    /// </summary>
    public void UpdateHintShownStatus(Hint hint)
    {
        var hintGuid = hint.ContainerGuid.guidWidth;
		hint.TimesSeenThisPlaysession++;
        if (hint.ShowOnceInLifetime == false)
        {
            if (MetaStateManager.Instance.CurrentProgression.HintsSeen.Contains(hintGuid))
            {
                MetaStateManager.Instance.CurrentProgression.HintsSeen.Remove(hintGuid);
            }
        }
        else
        {
            if (MetaStateManager.Instance.CurrentProgression.HintsSeen.Contains(hintGuid) == false)
            {
                MetaStateManager.Instance.CurrentProgression.HintsSeen.Add(hintGuid);
            }
        }
    }

    /// <summary>
    /// Rechecks the settings through Instance, then hides any shown hint so PlayerHintRequested
    /// reports it hidden.
    /// </summary>
    public void OnDisable()
    {
        if (HintsController.Instance != null)
        {
            HintsController.Instance.OnSettingsChanged();

            if (shownHint.Hint != null)
            {
                HideHint(shownHint.Hint);
            }
        }
    }

    /// <summary>
    /// Undoes the subscriptions made in OnEnable and Start and deactivates every registered
    /// condition.
    /// </summary>
    public void OnDestroy()
    {
        if (DismissHintActionRef != null)
        {
            DismissHintActionRef.action.performed -= DismissHint;
        }
        var playerSettingsMgr = Common.GetPlayerSettingsManager();
        if (playerSettingsMgr != null)
        {
            playerSettingsMgr.OnSettingsChanged -= OnSettingsChanged;
        }
        if (hintConditions != null)
        {
            foreach (var condition in hintConditions.Keys)
            {
                condition.OnConditionChanged -= TriggerConditionChanged;
                condition.Deactivate(false);
            }
        }
    }
}
