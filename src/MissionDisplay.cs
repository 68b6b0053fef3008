/*
 * Runs the mission list entry for one mission: a name label, one StateVE row per behaviour, health
 * bars for behaviour targets, and a timed blink-and-slide animation. A repeating task started by
 * Animate ticks every half second. It blinks behaviour rows, or, once the mission has ended,
 * animates the mission name and body. BehStateChanged, BehaviourSuccess, BehaviourFail and
 * MissionEnd mostly retarget the AnimationStatus classes that later ticks apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using SYSALIN.Space;
using SYSALIN.Game.Missions;
using SYSALIN.Ship.Modules;
using Gameplay.NPC.AI;
using UnityEngine;
using UnityEngine.UIElements;


public class MissionDisplay
{
    public LabelSizer            labelSizer;
    
    public UnityEngine.UIElements.Label                 missionNameLabel;
    public VisualElement         missionBody;
    public MissionDisplayPrefabs prefabs;

    /// <summary>
    /// Maps each behaviour to its row. BehStateChanged, BehaviourStart and the blink tick index it
    /// directly, so every behaviour they receive must have an entry.
    /// </summary>
    public Dictionary<MissionBehaviour, StateVE>      missionBehs   = new();
    /// <summary>
    /// Per-behaviour blink state read on each tick. The list controller replaces this dictionary
    /// when it sets the display up.
    /// </summary>
    public Dictionary<MissionBehaviour, AnimationStatus> behBlinks     = new();
    public Dictionary<MissionBehaviour, TimerUIUpdater>            timers        = new();

    public Dictionary<MissionBehaviour, List<OrbitObjectHPBarUIUpdater>> hpBars      = new();
 
    public const string COMPLETED_MISSION_CLASSNAME       = "mission-name__completed";
    public const string SUCCESS_MISSION_CLASSNAME         = "mission-name__success";
    public const string FAILED_MISSION_CLASSNAME          = "mission-name__failed";
    public const string CANCELLED_MISSION_CLASSNAME       = "mission-name__cancelled";
    public const string INACTIVE_BEHAVIOUR_CLASSNAME      = "mission-behaviour__inactive";
    public const string COMPLETED_BEHAVIOUR_CLASSNAME     = "mission-behaviour__completed";
    public const string SUCCESS_BEHAVIOUR_CLASSNAME       = "mission-behaviour__success";
    public const string FAILED_BEHAVIOUR_CLASSNAME        = "mission-behaviour__failed";
    public const string COMPLETED_OBJECTIVE               = "mission-behaviour__checked";
    public const string OUTOFSCREEN_POSITION_CLASSNAME    = "mission-animation__endposition";

    /// <summary>
    /// Tick length of the repeating task in seconds. The mission timers advance by this step, so
    /// one second of blinking takes two ticks.
    /// </summary>
    public const float  ANIMATION_CHECK_INTERVAL = 0.5f;
    public const float  BLINK_DURATION           = 1f;
    public const int    NUMBER_OF_BLINKS         = 2;
    public const float  SLIDING_DURATION         = 1f;
    
    /// <summary>
    /// Handle of the repeating task. Dispose and the mission animation cancel it, so Animate must
    /// have run before either.
    /// </summary>
    public RepeatEventScheduler.RepeatEventHandle blinkingHandle;
    public AnimationStatus missionAnimation;
    
    public bool           animatingMission;
    public bool           missionWon;

    public Action<MissionDisplay> OnMissionDisposed;

    #region Behaviour
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void BehStateChanged(MissionBehaviourState missionBeh) 
    {
        StateVE behBG = missionBehs[missionBeh.Behaviour];
        MissionBehaviourResult behResult = missionBeh.result;
        // A final result sets the row to the success or fail state and points its blink classes at
        // the matching class. Without a result, the HUD controller is asked to refresh this
        // behaviour instead.
        if (behResult != MissionBehaviourResult.none)
        {
            behBG.SetState(behResult == MissionBehaviourResult.success ? (int)MissionObjectiveState.Success : (int)MissionObjectiveState.Fail);
            behBlinks[missionBeh.Behaviour].ActiveBlinkState = behResult == MissionBehaviourResult.success ? SUCCESS_BEHAVIOUR_CLASSNAME : FAILED_BEHAVIOUR_CLASSNAME;
            behBlinks[missionBeh.Behaviour].InactiveBlinkState = INACTIVE_BEHAVIOUR_CLASSNAME;
            return;
        }
       
        MonoSingleton<Canvas_HUD>.Instance.GetComponentInChildren<MissionListUIController>()?.UpdateHUDState(missionBeh.Behaviour);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Animate()
    {
        // Until animatingMission turns true, ticks go to the behaviour rows. BehaviourSuccess and
        // BehaviourFail set it back to false.
        blinkingHandle = RepeatEventScheduler.Instance.Schedule(() =>
        {
            if (animatingMission)
                AnimateMission();
            else
                AnimateBehaviourBlinks();
        }, ANIMATION_CHECK_INTERVAL);
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void BehaviourStart(MissionBehaviour missionBeh)
    {
        StateVE container = missionBehs[missionBeh];
        UnityEngine.UIElements.Label label = missionBehs[missionBeh].Q<UnityEngine.UIElements.Label>(className: "mission-behaviour__label");

        container.RemoveFromClassList(INACTIVE_BEHAVIOUR_CLASSNAME);
        
        switch (missionBeh.missionResource)
        {
            // Ore-type resources set text only when the ore type is None, choosing the plural form
            // when the target amount is above 1. A set ore type keeps the label's current text.
            case MissionResourceOreType { missionOreType: var oreType }:
                if (oreType == MissionOreType.None)
                    label.text = missionBeh.params_.targetAmount > 1
                        ? missionBeh.params_.missionBehaviourText.plural
                        : missionBeh.params_.missionBehaviourText.singular;
                break;
            default:
                // Other resources show the behaviour text followed by the target count, so three
                // targets give a label ending in " 3x".
                label.text = missionBeh.params_.missionBehaviourText + " " + missionBeh.params_.targets.Count + "x";
                break;
        }
        
        OrbitObject orbitObject = missionBeh.params_.targets.FirstOrDefault();
        if (orbitObject == null) return;

        // Bars are built only for a ship that already has a sector, or for an ambush behaviour
        // whose phase is not below Active; everything else returns here.
        if ((orbitObject is not SpaceCraft ship ||
             ship.sector == null) &&
            (missionBeh is not MissionAmbushBC || missionBeh.currentState < MissionPhase.Active)) return;
        
        // Existing bars for this behaviour are disposed and dropped first, so restarting a
        // behaviour replaces its bars instead of stacking them.
        if (hpBars.ContainsKey(missionBeh))
        {
            foreach (OrbitObjectHPBarUIUpdater hpBar in hpBars[missionBeh])
            {
                hpBar.Dispose();
            }
            hpBars.Remove(missionBeh);
        }
        
        // Only the first target gets a bar here; the player faction uses the friendly template.
        VisualTreeAsset prefab = orbitObject.faction == (int)FactionEnum.Player
            ? prefabs.FriendlyHealthBar
            : prefabs.EnemyHealthBar;
        
        CreateHealthBar(prefab, orbitObject, missionBeh);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void BehaviourEnd(MissionBehaviour missionBeh)
    {
        if (hpBars.ContainsKey(missionBeh))
        {
            foreach (OrbitObjectHPBarUIUpdater hpBar in hpBars[missionBeh])
            {
                hpBar.Dispose();
            }
            hpBars.Remove(missionBeh);
        }
    }
    #endregion
    
    #region Health Bars
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CreateHealthBar(VisualTreeAsset healthBarPrefab, OrbitObject orbitObject, MissionBehaviour missionBeh)
    {
        MissionListUIController controller =
            MonoSingleton<Canvas_HUD>.Instance.GetComponentInChildren<MissionListUIController>();

        // An object sharing the local ship's faction puts its bar under the friendly root; any
        // other faction goes under the enemy root.
        VisualElement hudRoot = PlayerControlledShip.LocalPlayerShip.GetOrbitObject().faction == orbitObject.faction 
            ? controller.friendlyHPBars
            : controller.enemyHPBars;

        OrbitObjectHPBarUIUpdater hud = InfoGraphManager.CreateAndAttachOrbitObjectHealthBar(healthBarPrefab,
            hudRoot,
            orbitObject,
            false,
            true);

        if (!hpBars.ContainsKey(missionBeh))
        {
            hpBars[missionBeh] = new List<OrbitObjectHPBarUIUpdater>();
        }

        hpBars[missionBeh].Add(hud);

        // A bar is shown at once only when the emphasized area has no children and the object is
        // in the local ship's sector. Otherwise it stays hidden until something adds hp-visible.
        if (controller.emphasizedDisplay.emphasizedObjectives.childCount == 0 &&
            PlayerControlledShip.LocalPlayerShip.sector == orbitObject.sector)
        {
            hud.healthBarVE.AddToClassList("hp-visible");
        }
        
        // On destruction, this behaviour's updaters that track the object are disposed, while the
        // list entries themselves are kept.
        orbitObject.OnDestroyed += beh => 
        {
            if (hpBars.ContainsKey(missionBeh))
            {
                foreach (OrbitObjectHPBarUIUpdater hpBar in hpBars[missionBeh].FindAll(ui => ui.TrackedOrbitObject == orbitObject))
                {
                    hpBar.Dispose();
                }     
            }
        };
    }

    #endregion

    #region Blinking-Animating
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void BehaviourSuccess(MissionBehaviour missionBeh)
    {
        // Clearing animatingMission hands later ticks back to the behaviour rows.
        animatingMission = false;
        var animationStatus = behBlinks[missionBeh];
        animationStatus.ActiveBlinkState = SUCCESS_BEHAVIOUR_CLASSNAME;
        animationStatus.InactiveBlinkState = INACTIVE_BEHAVIOUR_CLASSNAME;
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void BehaviourFail(MissionBehaviour missionBeh)
    {
        animatingMission = false;
        var animationStatus = behBlinks[missionBeh];
        animationStatus.ActiveBlinkState = FAILED_BEHAVIOUR_CLASSNAME;
        animationStatus.InactiveBlinkState = INACTIVE_BEHAVIOUR_CLASSNAME;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ActiveBehaviourUpdated(MissionBehaviour missionBeh)
    {
        UnityEngine.UIElements.Label label = missionBehs[missionBeh].Q<UnityEngine.UIElements.Label>(className: "mission-behaviour__label");
        label.text = missionBeh.params_.missionBehaviourText;

        missionAnimation.InactiveBlinkState = missionAnimation.ActiveBlinkState;
        missionAnimation.ActiveBlinkState = COMPLETED_OBJECTIVE;
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AnimateBehaviourBlinks()
    {
        // Only rows with blinks left change: each tick removes the inactive class, adds the active
        // one and spends one blink. With NUMBER_OF_BLINKS at 2, a row changes on its next two
        // ticks and then stays as it is.
        foreach (var missionBeh in behBlinks.Where(beh => beh.Value.BlinksLeft > 0))
        {
            var vis = missionBehs[missionBeh.Key];
            vis.RemoveFromClassList(missionBeh.Value.InactiveBlinkState);
            vis.AddToClassList(missionBeh.Value.ActiveBlinkState);

            missionBeh.Value.BlinksLeft--;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AnimateMission()
    {
        // Only run in behaviour animation
        if (missionAnimation.BlinksLeft > 0)
        {
            // The first mission-animation ticks add the active class to the name label, spending
            // one blink each, before any timing starts.
            missionNameLabel.AddToClassList(missionAnimation.ActiveBlinkState);
            missionAnimation.BlinksLeft--;
            return;
        }
        if (animatingMission)
        {
            missionAnimation.CurrentPhaseSecondsProgress += ANIMATION_CHECK_INTERVAL;
            // When the accumulated progress reaches BLINK_DURATION, the name blink phase ends and
            // the slide phase begins.
            if (missionAnimation.CurrentPhaseSecondsProgress >= BLINK_DURATION)
            {
                // Second part of the animation
                missionAnimation.CurrentPhaseSecondsProgress = 0f;
                missionNameLabel.RemoveFromClassList(missionAnimation.ActiveBlinkState);
                missionBody.AddToClassList(OUTOFSCREEN_POSITION_CLASSNAME);
                missionAnimation.SlidingSecondsLeft = SLIDING_DURATION;
                missionAnimation.InactiveBlinkState = missionAnimation.ActiveBlinkState;
                missionAnimation.ActiveBlinkState = "";
            }
        }
        
        missionAnimation.SlidingSecondsLeft-=ANIMATION_CHECK_INTERVAL;
        if (missionAnimation.SlidingSecondsLeft < 0)
            blinkingHandle.Cancel();
        else if(!animatingMission)
            missionBody.RemoveFromClassList(missionAnimation.InactiveBlinkState);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Dispose()
    {
        // Listeners run before the task is cancelled. The list controller subscribes here to drop
        // the mission from its map and to dispose the emphasized display.
        OnMissionDisposed?.Invoke(this);

        blinkingHandle.Cancel();
    }
    #endregion

    #region Mission progress

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void MissionEnd(MissionResult missionResult)
    {
        // When this is the last view, the active-mission sprite is switched off, matching the list
        // controller switching it on for the first view.
        if (MonoSingleton<Canvas_HUD>.Instance.GetComponentInChildren<MissionListUIController>()?.missionViews.Count == 1)
        {
            MonoSingleton<Mission_Singleton>.Instance.missionActiveSprite.gameObject.SetActive(false);
        }

        StateVE missionBG = missionNameLabel.GetFirstAncestorOfType<StateVE>();
        // Completed and Success map to the success state, Cancelled maps to off, and every other
        // result maps to fail.
        missionBG.SetState(missionResult is MissionResult.Completed or MissionResult.Success
            ? (int)MissionObjectiveState.Success
            : missionResult == MissionResult.Cancelled
                ? (int)MissionObjectiveState.Off
                : (int)MissionObjectiveState.Fail);
        
        // Any result other than Completed or Success uses the cancelled class in both blink slots,
        // so only a win gets distinct active and inactive name classes.
        missionAnimation.ActiveBlinkState = missionResult is MissionResult.Completed or MissionResult.Success ? SUCCESS_MISSION_CLASSNAME : CANCELLED_MISSION_CLASSNAME;
        missionAnimation.InactiveBlinkState = missionResult is MissionResult.Completed or MissionResult.Success ? COMPLETED_MISSION_CLASSNAME : CANCELLED_MISSION_CLASSNAME;
        missionWon = missionResult is MissionResult.Completed or MissionResult.Success;
        // Registers a callback with a delay of 5 that switches later ticks over to the mission
        // animation.
        _ = RepeatEventScheduler.Register(() =>
        {
            animatingMission = true;
        }, 5);
    }

    #endregion

    /// <summary>
    /// A reference type, so the dictionaries and the display share each instance, and changes made
    /// through any reference reach the next tick.
    /// </summary>
    public class AnimationStatus
    {
        /// <summary>
        /// Counts the ticks that still apply the active class. It is set only when the list
        /// controller creates the status.
        /// </summary>
        public int    BlinksLeft;
        public string ActiveBlinkState;
        public string InactiveBlinkState;
        public float  SlidingSecondsLeft;
        public float  CurrentPhaseSecondsProgress;
    }
}
