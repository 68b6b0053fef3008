/*
 * Picks and hosts the emphasized objective panel for a behaviour whose target is in the local
 * player's sector, and keeps per-behaviour health bars. CreateSectorEmphasizedUI drops old bars,
 * finds the sector's mined POI and starts each of its behaviours. BehaviourStart chooses a panel
 * subclass by behaviour type, instantiates the holder template, wires PrefabRoot and
 * IconContainer, and hooks the target's state changes so BehaviourEnd tears the panel down. The
 * panel sits in a static field, so every instance refers to the most recently built one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using SYSALIN.Game.Missions;
using SYSALIN.Space;
using UnityEngine;
using UnityEngine.UIElements;


public class EmphasizedUIElementsDisplay
{
    /// <summary>
    /// Because this field is static, every display instance sees and replaces the same panel.
    /// BehaviourEnd sets it back to null.
    /// </summary>
    public static EmphasizedObjectiveUIBase EmphasizedObjectiveUI;

    public VisualElement                    emphasizedObjectives;   // root of emphasized
    public VisualElement                    friendlyHPBars;         // child root of emphasized for friendly hp bars
    public VisualElement                    enemyHPBars;            // child root of emphasized for enemy hp bars

    public MissionEmphasizedDisplayPrefabs         prefabs;
    /// <summary>
    /// Health bar updaters grouped by the behaviour that owns them. In this class only
    /// CreateHealthBar adds entries, and the keys are what Dispose ends.
    /// </summary>
    public Dictionary<MissionBehaviour, List<OrbitObjectHPBarUIUpdater>> hpBarsUpdaters = new ();

    #region Objective

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CreateSectorEmphasizedUI()
    {
        // Each updater is disposed before the map is cleared, which unhooks it from its object and
        // removes its bar. Clearing alone would leave those subscriptions attached.
        foreach (var hpBar in hpBarsUpdaters.SelectMany(player => player.Value))
        {
            hpBar.Dispose();
            hpBar.healthBarVE.RemoveFromClassList("hp-visible");
        }
        hpBarsUpdaters.Clear();

        OrbitObject activePlayerPawn = PlayerControlledShip.LocalPlayerShip?.GetOrbitObject();
        // The bool conversion is false for a missing or destroyed pawn, so with no local ship
        // nothing is rebuilt.
        if (!activePlayerPawn) return;

        SYSALIN.Game.SpaceObjects.MinedPOI minedPOI =
            activePlayerPawn.sector.FindObjectOfType<SYSALIN.Game.SpaceObjects.MinedPOI>();

        if (minedPOI == null)
            return;

        minedPOI.mission.missionBehs.ForEach(beh => BehaviourStart(beh));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void BehStateChanged(MissionBehaviourState missionBeh)
    {
        ActiveBehaviourUpdated(missionBeh.Behaviour);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void BehaviourStart(MissionBehaviour missionBeh)
    {
        if (missionBeh.isGlobal) return;

        // Takes the first target in the local ship's sector. A panel is built only when such a
        // target exists, and that target's state changes later end the panel.
        OrbitObject bestMatch = missionBeh.params_.targets.Find(target => target.sector == PlayerControlledShip.LocalPlayerShip.sector);

        if (!bestMatch) return;
        
        // Type checks run in order and the first match wins, so a behaviour type deriving from an
        // earlier one would get that earlier panel.
        if (missionBeh is MissionRaidBC)
        {
            EmphasizedObjectiveUI = new EmphasizedRaid();
        }
        else if (missionBeh is MissionCleanseBC)
        {
            EmphasizedObjectiveUI = new EmphasizedCleanse();
        }
        else if (missionBeh is MissionInterceptionBC
                 or MissionARAssaultBC
                 or MissionTowCommanderBC
                 or MissionTowManagerBC
                 or MissionTowGeneralBC
                 or MissionTowMovingPlatformBC
                 or MissionTowSpawnBC
                 or MissionLaunchStationBC
                 or MissionExtractOreSwarmBC)
        {
            EmphasizedObjectiveUI = new EmphasizedPriorityTargets();
        }
        else if (missionBeh is MissionDownloadBC)
        {
            EmphasizedObjectiveUI = new EmphasizedDownload();
        }
        else if (missionBeh is MissionRetrieveBC)
        {
            EmphasizedObjectiveUI = new EmphasizedPriorityTargets(); 
        }
        else if (missionBeh is MissionInfestationBC)
        {
            EmphasizedObjectiveUI = new EmphasizedInfestation();
        }
        else if (missionBeh is MissionUnionBC)
        {
            EmphasizedObjectiveUI = new EmphasizedPriorityTargets(); 
        }
        else if (missionBeh is MissionDesecrationBC)
        {
            EmphasizedObjectiveUI = new EmphasizedDesecration();
        }
        else if (missionBeh is MissionOvertakeBC)
        {
            EmphasizedObjectiveUI = new EmphasizedPriorityTargets();
        }
        else if (missionBeh is MissionAmbushBC)
        {
            EmphasizedObjectiveUI = new EmphasizedPriorityTargets();
        }
        else if (missionBeh is MissionProtectBC or MissionNeutralProtectBC)
        {
            EmphasizedObjectiveUI = new EmphasizedProtect();
        }
        else
        {
            // Unmatched behaviour types get no panel, and the one made earlier for another
            // behaviour is left as it is.
            return;
        }

        if (EmphasizedObjectiveUI == null) return;
        
        //Add hp bars manually for Ambush mission since it spawns targets based on trigger activated
        if (missionBeh is MissionAmbushBC)
        {
            foreach (OrbitObject target in missionBeh.params_.targets)
            {
                foreach (UnityEngine.UIElements.Label orbitObjectHpLabel in prefabs.healthLabels)
                {
                    foreach (UnityEngine.UIElements.Label label in prefabs.healthLabels)
                    {
                        label.Clear();
                        var cachedLabel = label;
                        // Schedules a repeating task that refreshes the label with this target's
                        // health display every 100 ms.
                        cachedLabel.schedule.Execute(() => cachedLabel.text = MissionAmbushBC.GetHealthBarDisplay(target))
                            .Every(100);
                    }
                }

                // Null entries get no bar. Player-faction targets use the friendly template, and
                // all others use the enemy one.
                if (target != null)
                {
                    if(target.faction == (int)FactionEnum.Player)
                        CreateHealthBar(prefabs.FriendlyHealthBar, target, missionBeh);
                    else
                        CreateHealthBar(prefabs.EnemyHealthBar, target, missionBeh);
                }
            }
        }
        
        VisualElement root = MonoSingleton<Canvas_HUD>.Instance.GetComponentInChildren<MissionListUIController>().emphasizedElementsRoot;

        TemplateContainer container = prefabs.emphasizedHolder.Instantiate();
        container.AddToClassList("emphasized-holder");

        // Both elements are class queries into the new template. They must be set before the
        // panel's BehaviourStart, which adds icons to IconContainer.
        EmphasizedObjectiveUI.PrefabRoot = container.Q<VisualElement>(className: "emphasized-root");
        EmphasizedObjectiveUI.IconContainer = container.Q<VisualElement>(className: "emphasized-container");
        
        container.RemoveFromHierarchy();
        root.Add(container);

        OrbitObject orbitObject = bestMatch;
        // Delegates run in subscription order. BehaviourEnd tears the panel down and nulls the
        // static field first, so ActiveBehaviourUpdated only reaches a panel when BehaviourEnd
        // returned early.
        orbitObject.missionStateChanged += BehaviourEnd;
        orbitObject.missionStateChanged += ActiveBehaviourUpdated;
        
        // Comparing to the second prefab color to avoid changing back  the color once it's already highlighted by mission( since it shares the same color)
        foreach (OrbitObject target in missionBeh.params_.targets.Where(t => (t is SpaceCraft && t.GetBehaviour<HighlightBehaviour>().highlightColor != HighlightBehaviour.HighlightColor.yellow)))
        {
            //Ice asteroid sprites are bright so the highlight on it isn't very visible better to switch to cyan to stand out
            if(missionBeh.missionResource is MissionResourceOreType { missionOreType: MissionOreType.Ice }) 
                target.GetBehaviour<HighlightBehaviour>().highlightColor = HighlightBehaviour.HighlightColor.cyan;
            else
                target.GetBehaviour<HighlightBehaviour>().highlightColor = HighlightBehaviour.HighlightColor.yellow;
        }

        // Runs after the container is attached and wired, because the panel subclasses query
        // IconContainer for their bar and label.
        EmphasizedObjectiveUI.BehaviourStart(missionBeh);

        // Bars created earlier for this behaviour, such as the ambush bars above, become visible
        // only once the panel is up.
        if (hpBarsUpdaters.ContainsKey(missionBeh))
        {
            foreach (OrbitObjectHPBarUIUpdater hud in hpBarsUpdaters[missionBeh])
            {
                hud.healthBarVE.AddToClassList("hp-visible");
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void BehaviourEnd(MissionBehaviour missionBeh)
    {
        if (missionBeh.isGlobal) return;
        
        // There is nothing to end when no panel is held, for example after an earlier BehaviourEnd
        // has already cleared it.
        if (EmphasizedObjectiveUI == null) return;

        EmphasizedObjectiveUI.BehaviourEnd(missionBeh);

        #region clean objective UI
        
        EmphasizedObjectiveUI.Hide();
        EmphasizedObjectiveUI.PrefabRoot.RemoveFromHierarchy();
        EmphasizedObjectiveUI.Dispose();
        EmphasizedObjectiveUI = null;
        missionBeh.triggered = false;

        #endregion

    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ActiveBehaviourUpdated(MissionBehaviour missionBeh)
    {
        EmphasizedObjectiveUI?.BehaviourStart(missionBeh);
    }
    
    #endregion
    
    #region Health Bars
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CreateHealthBar(VisualTreeAsset healthBarPrefab, OrbitObject orbitObject, MissionBehaviour missionBeh)
    {
        // enemyHPBars holds whichever root the new bar goes under: the friendly root when the
        // object shares the local ship's faction, and the enemy root otherwise.
        if (orbitObject.faction == PlayerControlledShip.LocalPlayerShip.faction)
            enemyHPBars = MonoSingleton<Canvas_HUD>.Instance.GetComponentInChildren<MissionListUIController>().friendlyHPBars;
        else
            enemyHPBars = MonoSingleton<Canvas_HUD>.Instance.GetComponentInChildren<MissionListUIController>().enemyHPBars;

        if (!hpBarsUpdaters.ContainsKey(missionBeh))
        {
            hpBarsUpdaters[missionBeh] = new List<OrbitObjectHPBarUIUpdater>();
        }

        // The predicate passed last checks whether the label's position, converted to world space,
        // lies inside the screen bounds.
        OrbitObjectHPBarUIUpdater hud = InfoGraphManager.CreateAndAttachOrbitObjectHealthBar(healthBarPrefab,
            enemyHPBars,
            orbitObject,
            false,
            true, label => SceneBounds.ScreenInside(label.parent.LocalToWorld(label.layout.position)));
        
        hpBarsUpdaters[missionBeh].Add(hud);

        // Bars for behaviours that are not active yet are created hidden, and BehaviourStart adds
        // hp-visible later.
        if (missionBeh.currentState == MissionPhase.Active)
        {
            hud.healthBarVE.AddToClassList("hp-visible");
        }
        else
        {
            hud.healthBarVE.RemoveFromClassList("hp-visible");
        }

        // On destruction, every updater under this behaviour that tracks this object is disposed
        // and hidden.
        orbitObject.OnDestroyed += beh => 
        {
            if (hpBarsUpdaters.ContainsKey(missionBeh))
            {
                foreach (OrbitObjectHPBarUIUpdater updater in hpBarsUpdaters[missionBeh].FindAll(ui => ui.TrackedOrbitObject == orbitObject))
                {
                    updater.Dispose();
                    updater.healthBarVE.RemoveFromClassList("hp-visible");
                }    
            }
        };
    }

    #endregion
    
    #region Disposable
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Dispose()
    {
        // Each behaviour with health bars goes to BehaviourEnd. After the first non-global one
        // tears the panel down and nulls the field, the rest return early.
        MissionBehaviour[] missionBehs = hpBarsUpdaters.Keys.ToArray();

        foreach (var beh in missionBehs)
        {
            BehaviourEnd(beh);
        }
    }

    #endregion
}
