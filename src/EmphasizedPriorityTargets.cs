/*
 * Shows one small icon per mission target and marks an icon completed when its target exists and
 * no Cleansable component flags it as infected. For retrieve behaviours it also keeps the scan
 * component and records whether any target has been scanned. It re-evaluates every icon whenever
 * that component's scan flags change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using SYSALIN.Game.Missions;
using SYSALIN.Ship.Scanning;
using SYSALIN.Space;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UIElements;


public class EmphasizedPriorityTargets : EmphasizedObjectiveUIBase
{
    public ScanComponent _scanComponent;
    public bool          _hasBeenScanned;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void BehaviourStart(MissionBehaviour missionBeh)
    {
        base.BehaviourStart(missionBeh);

        // Only retrieve behaviours supply a scan component. For every other type it stays null,
        // and the scan-related steps are skipped.
        _scanComponent = missionBeh is MissionRetrieveBC retrieveBeh ? retrieveBeh._scanComponent : null;

        UpdateIconCount(missionBeh.params_.targets.Count);

        var sprites = GetEmphasizedSprites(missionBeh.params_.targets);
        UpdateIcons(sprites, 32);

        foreach(var icon in IconList)
        {
            icon.SetState((int)EmphasizedIconStates.Inactive);
        }

        MissionUpdated(missionBeh);

        if (_scanComponent)
        {
            StartTrackingTargets(missionBeh.params_.targets);
            _scanComponent.ScanFlagsChanged += (a, s) => MissionUpdated(missionBeh);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void MissionUpdated(MissionBehaviour missionBeh)
    {
        // The component's bool conversion is false when it is missing, which short-circuits before
        // IsAnyTargetScanned.
        _hasBeenScanned = _scanComponent && IsAnyTargetScanned(missionBeh.params_.targets);

        int i = 0;
        foreach (var target in missionBeh.params_.targets)
        {
            // A missing or destroyed target, or one still infected, stays inactive. A live target
            // without a Cleansable component counts as completed, because the null-conditional
            // makes the comparison false.
            if (target == null || target.GetComponent<Cleansable>()?.infected == true)
            {
                UpdateIconState(i, EmphasizedIconStates.Inactive);
            }
            else
            {
                UpdateIconState(i, EmphasizedIconStates.Completed);
            }

            i++;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsAnyTargetScanned(List<OrbitObject> targets)
    {
        return targets.Any(target => target != null && _scanComponent.IsScanned(target));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void BehaviourEnd(MissionBehaviour missionBeh)
    {
        base.BehaviourEnd(missionBeh);
    }
}
