/*
 * Shows a small icon for each live raid target, plus a trailing alarm icon. BehaviourStart counts
 * the non-null targets, creates one icon more than that, appends the alarm sprite and keeps the
 * last icon as the alarm. MissionUpdated fills the target icons and shows the alarm as active only
 * after it has triggered and its deactivation timer has reached zero.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using SYSALIN.Game.Missions;
using SYSALIN.Space;
using UnityEngine;
using UnityEngine.UIElements;


public class EmphasizedRaid : EmphasizedObjectiveUIBase
{
    public       VisualElement RetrieveStep;
    public       StateVE       _alarmIcon;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void BehaviourStart(MissionBehaviour missionBeh)
    {
        base.BehaviourStart(missionBeh);

        int targetsCount = missionBeh.params_.targets.Count;
        int i = 0;
        foreach (var target in missionBeh.params_.targets)
        {
            if (target)
                i++;
        }

        // With 4 targets of which one is destroyed, targetsCount becomes 3, so 4 icons are created
        // and index 3 is the alarm.
        targetsCount = i;

        UpdateIconCount(targetsCount + 1);
        UpdateIconState(targetsCount, EmphasizedIconStates.Inactive);

        var sprites = GetEmphasizedSprites(missionBeh.params_.targets);
        var alarmSprite = OpsiveEntity.GetEntity(EmphasizedUIElementsDisplay.EmphasizedObjectiveUI.GetType().Module.FullyQualifiedName).GetComponent<ObjectiveUIMap>().Alarm;
        sprites.Add(alarmSprite);
        UpdateIcons(sprites, 32);

        _alarmIcon = IconList.Last();

        MissionUpdated(missionBeh);
        StartTrackingTargets(missionBeh.params_.targets);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void MissionUpdated(MissionBehaviour missionBeh)
    {
        int i = 0;
        foreach (var target in missionBeh.params_.targets)
        {
            // Live targets take the first icons; the icons left before the alarm show as depleted.
            if (target == null)
            {
                continue;
            }
            else 
                IconList[i].SetInvisible();

            i++;
        }
        for (; i < IconList.Count - 1; i++)
            IconList[i].SetDepleted();

        // Both alarm classes are cleared first, so exactly one of the outcomes below is applied
        // from a known state.
        _alarmIcon.RemoveFromClassList("emphasized-alarm-hidden");
        _alarmIcon.RemoveFromClassList("emphasized-alarm-active");

        // Reads and casts the behaviour stored on the last icon, so that field must already hold a
        // MissionRaidBC when this runs.
        MissionRaidBC behContext = (MissionRaidBC)IconList.Last().missionBehaviour;
        if (behContext.hasAlarmTriggered && behContext.alarm.alarmDeactivationTimer <= 0f)
        {
            _alarmIcon.RemoveFromClassList("emphasized-alarm-hidden");
            _alarmIcon.AddToClassList("emphasized-alarm-active");
        }
        else
        {
            _alarmIcon.AddToClassList("emphasized-alarm-hidden");
            _alarmIcon.RemoveFromClassList("emphasized-alarm-active");
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void BehaviourEnd(MissionBehaviour missionBeh)
    {
        base.BehaviourEnd(missionBeh);
    }
}
