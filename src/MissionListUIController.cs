/*
 * Builds the on-screen mission list as missions start, and removes it as they end. Start waits
 * each frame for the objective controller, then subscribes CreateMission and MissionEnded and
 * applies the current interaction mode. CreateMission clones the mission template and one
 * objective row per behaviour, creates a MissionUIController with its MissionDisplay and
 * EmphasizedUIElementsDisplay, fills their maps and hooks mission events. MissionEnded disposes
 * the view after a delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using TMPro;
using UnityEngine;
using UnityEngine.UIElements;
using SYSALIN.Game.Missions;
using SYSALIN.Network;
using SYSALIN.Client.Utils;
using SYSALIN.Client.Player.Interactions;


public partial class MissionListUIController : HUDElement
{
    public UIDocument doc;
    public VisualElement missionsListVE;
    public VisualElement emphasizedObjectives;
    public VisualElement emphasizedElementsRoot;

    /// <summary>
    /// Holds the subscriptions made in Start so OnDestroy can release them together.
    /// </summary>
    public SYSALIN.Network.AutoUnsubscribeCollection  listeners = new();

    public bool uiToggled = false;

    [SerializeField]
    public MissionDisplayPrefabs missionPrefabs;

    [SerializeField]
    public MissionEmphasizedDisplayPrefabs missionEmphasizedPrefabs;

    [SerializeField, EnumFlags]
    public InteractionMode disabledModes;
    /// <summary>
    /// One view per shown mission. Whether the map is empty gates the active-mission sprite.
    /// </summary>
    public Dictionary<Mission, MissionUIController> missionViews = new();
    

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerator Start()
    {
        // Yielding null resumes the coroutine on the next frame, so subscribing waits until the
        // objective controller singleton exists.
        while (LocalClientObjectiveController.Instance == null)
            yield return null;

        listeners.Add(LocalClientObjectiveController.Instance.ListenForMissionCreated(true, CreateMission));
        listeners.Add(LocalClientObjectiveController.Instance.ListenForMissionEnded(true, MissionEnded));

        OnInteractionModeChanged(SYSALIN.Client.ClientManager.InteractionMode);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDestroy()
    {
        uiToggled = false;
        listeners.Unsubscribe();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnInteractionModeChanged(InteractionMode mode)
    {
        // A mode is disabled when it shares any flag with disabledModes. A disabled mode hides the
        // UI, while an enabled mode leaves visibility as it is.
        bool isModeEnabled = (disabledModes & mode) == 0;
        if (!isModeEnabled) EnableUI(false);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUIToggled(bool toggled)
    {
        // A repeated call with the same value returns early, so the document changes only on a
        // real toggle.
        if (uiToggled == toggled)
            return;

        uiToggled = toggled;

        if (uiToggled)
        {
            EnableUI(true);
        }
        else
        {
            EnableUI(false);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void EnableUI(bool enable)
    {
        // On first use this fetches the document, finds the list element and makes the root's
        // grandparent ignore pointer picking.
        if (doc == null)
        {
            doc = GetComponent<UIDocument>();
            missionsListVE = doc.rootVisualElement.Q<VisualElement>("missions-list");
            doc.rootVisualElement.parent.parent.pickingMode = PickingMode.Ignore;
        }

        if (!enable)
        {
            doc.rootVisualElement.style.display = DisplayStyle.None;
            doc.enabled = false;
        }
        else
        {
            doc.enabled = true;
            doc.rootVisualElement.style.display = DisplayStyle.Flex;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetEmphasizedVisibility(bool visible)
    {
        if (emphasizedObjectives == null)
        {
            // The lookup needs doc to be set, so EnableUI or CreateMission must have run first.
            emphasizedObjectives = doc.rootVisualElement.Q<VisualElement>("emphasized");
        }

        if (visible)
            emphasizedObjectives.RemoveFromClassList("hidden");
        else
            emphasizedObjectives.AddToClassList("hidden");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CreateMission(Mission mission)
    {
        // Mission cannot be added to mission panel
        if (mission is { BehaviourStates: { Count: 0 } })
            return;

        // Same lazy lookup as in EnableUI, but it also caches the emphasized root that each new
        // view receives.
        if (missionsListVE == null)
        {
            doc = GetComponent<UIDocument>();
            missionsListVE = doc.rootVisualElement.Q<VisualElement>("missions-list");
            emphasizedElementsRoot = doc.rootVisualElement.Q<VisualElement>("emphasized");
            doc.rootVisualElement.pickingMode = PickingMode.Ignore;
        }

        MissionUIController missionView = new();
        // The first mission switches the active-mission sprite on, and MissionDisplay.MissionEnd
        // switches it off for the last one.
        if (missionViews.Count == 0)
        {
            MonoSingleton<Mission_Singleton>.Instance.missionActiveSprite.gameObject.SetActive(true);
        }

        missionView.MissionTemplateContainer = missionPrefabs.Mission.Instantiate();
        missionView.mission = mission;
        missionView.missionsListVE = missionsListVE;
        missionView.emphasizedElementsRoot = emphasizedElementsRoot;
        missionViews.Add(mission, missionView);
        missionView.MissionTemplateContainer.RemoveFromHierarchy();
        missionsListVE.Add(missionView.MissionTemplateContainer);
        missionView.missionDisplay = new MissionDisplay
        {
            prefabs = missionPrefabs,
            missionBody = missionView.MissionTemplateContainer.Q<VisualElement>(className: "mission-container")
        };

        missionView.emphasizedDisplay = new EmphasizedUIElementsDisplay()
        {
            prefabs = missionEmphasizedPrefabs};

        missionView.missionDisplay.labelSizer = new LabelSizer(missionView.missionDisplay.missionBody, 30);
        missionView.missionDisplay.missionNameLabel = missionView.MissionTemplateContainer.Q<UnityEngine.UIElements.Label>(className: "mission-name__label");
        missionView.missionDisplay.missionNameLabel.text = mission.Name.ToUpper();
        foreach (var missionBeh in mission.missionBehs)
        {
            // Each instantiated template is queried for its first StateVE, which becomes the row
            // added to the body.
            StateVE behaviourEntry = (missionBeh.IsOptional ? missionPrefabs.OptionalObjective : missionPrefabs.MainObjective).Instantiate().Q<StateVE>();
            behaviourEntry.name = missionBeh.params_.name;
            missionView.missionDisplay.missionBody.Add(behaviourEntry);
        }
        // Each behaviour is mapped to the StateVE named after its params name: its entry cloned
        // above from the main or optional objective template.
        missionView.missionDisplay.missionBehs = mission.missionBehs.ToDictionary(key => key, _ => missionView.MissionTemplateContainer.Q<StateVE>(_.params_.name));

        // Replaces the display's own dictionary. The loop below gives every behaviour two blinks
        // that target the completed class.
        missionView.missionDisplay.behBlinks = new Dictionary<MissionBehaviour, MissionDisplay.AnimationStatus>();
        missionView.missionDisplay.missionAnimation = new MissionDisplay.AnimationStatus { BlinksLeft = MissionDisplay.NUMBER_OF_BLINKS };

        foreach (var missionBeh in mission.missionBehs)
        {
            missionView.missionDisplay.behBlinks.Add(missionBeh, new MissionDisplay.AnimationStatus { BlinksLeft = MissionDisplay.NUMBER_OF_BLINKS, ActiveBlinkState = MissionDisplay.COMPLETED_BEHAVIOUR_CLASSNAME , InactiveBlinkState = MissionDisplay.INACTIVE_BEHAVIOUR_CLASSNAME});
            missionView.missionDisplay.timers.Add(missionBeh, new TimerUIUpdater(missionBeh, missionView.missionDisplay.missionBehs[missionBeh]));
            // Behaviours that are already completed or failed when the view is built are replayed
            // through BehStateChanged, so their rows show the result.
            if (missionBeh.currentState.HasFlag(MissionPhase.Completed) || missionBeh.currentState.HasFlag(MissionPhase.Failed))
            {
                missionView.missionDisplay.BehStateChanged(missionBeh.OwnerBehaviourState);
            }
        }

        // The emphasized prefab set is shared by all missions, so this callback points at the most
        // recently created display.
        missionEmphasizedPrefabs.OnHealthBarAdded = missionView.missionDisplay.CreateHealthBar;
        mission.missionStateChange += missionView.MissionBehStateChanged;
        mission.missionEnded += missionView.MissionEnd;
        // Plain assignment replaces any earlier handler. The emphasized dispose is appended below
        // with +=, so both run on disposal.
        missionView.missionDisplay.OnMissionDisposed = _ => missionViews.Remove(mission);
        missionView.missionDisplay.Animate();

        missionView.emphasizedDisplay.CreateSectorEmphasizedUI();
        missionView.missionDisplay.OnMissionDisposed += _ => missionView.emphasizedDisplay.Dispose();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void MissionEnded(Mission mission, MissionResult missionResult)
    {
        if (mission == null) return;
        if (!missionViews.ContainsKey(mission)) return;
   
        // Disposal is delayed by 15 for completed or successful missions and by 5 otherwise. An
        // exception, including a view already removed from the map, is logged instead of thrown.
        _ = RepeatEventScheduler.Register(() =>
        {
            try
            {
                missionViews[mission].Dispose();
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }
        }, missionResult is MissionResult.Completed or MissionResult.Success ? 15f : 5f);
    }
}
