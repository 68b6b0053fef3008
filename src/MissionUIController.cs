/*
 * Ties one mission to its list display and its emphasized display, and forwards mission events to
 * them. Behaviour state changes go to the display, with any exception logged. A mission end
 * updates the display and rebuilds the sector's emphasized panel. Dispose unhooks the mission
 * events, disposes health bar and timer updaters, and removes the mission's template from the UI
 * tree.
 */
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Space;
using SYSALIN.Game.Missions;
using SYSALIN.Ship;
using Sirenix.Utilities;
using UnityEngine;
using UnityEngine.UIElements;


public class MissionUIController
{
    public TemplateContainer MissionTemplateContainer;
    public Mission mission;
    public VisualElement missionsListVE;
    public VisualElement emphasizedElementsRoot;
    public MissionDisplay missionDisplay;
    public EmphasizedUIElementsDisplay emphasizedDisplay;
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void MissionDisposed(MissionDisplay missionDisplay)
    {
        mission.missionStateChange -= MissionBehStateChanged;
        mission.missionEnded -= MissionEnd;
        if (missionDisplay != null)
        {
            missionDisplay.OnMissionDisposed -= MissionDisposed;
            missionDisplay.hpBars.Values.ForEach(hpBarList => hpBarList.ForEach(hpBar => hpBar.Dispose()));
            missionDisplay.timers.Values.ForEach(updater => updater.Dispose());
        }
        emphasizedDisplay = null;
        missionDisplay = null;
        
        MissionTemplateContainer.RemoveFromHierarchy();
        MissionTemplateContainer = null;
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void MissionBehStateChanged(MissionBehaviourState missionBeh)
    {
        try
        {
            missionDisplay.BehStateChanged(missionBeh);
        }
        catch (Exception e)
        {
            // Catching here keeps a failing display update from propagating back to the code that
            // raised the mission event.
            Debug.LogError("MissionBehStateChanged" + e);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Dispose()
    {
        MissionDisposed(missionDisplay);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void MissionEnd(MissionResult missionResult)
    {
        missionDisplay.MissionEnd(missionResult);

        // Re-runs the sector scan, which disposes old health bars and restarts panels for the
        // current sector.
        emphasizedDisplay.CreateSectorEmphasizedUI();
    }
}
