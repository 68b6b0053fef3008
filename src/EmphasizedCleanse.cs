/*
 * Drives one large icon for a cleanse objective and marks it completed once every target's hack
 * module reports its hack as done. BehaviourStart creates and sizes the icon and resets it to
 * inactive. It then evaluates MissionUpdated once and subscribes to each target's state-change
 * event through the base class.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using SYSALIN.Game.Missions;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using UnityEngine;
using UnityEngine.UIElements;


public class EmphasizedCleanse : EmphasizedObjectiveUIBase
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void BehaviourStart(MissionBehaviour missionBeh)
    {
        base.BehaviourStart(missionBeh);

        UpdateIconCount(1);

        var sprites = GetEmphasizedSprites(missionBeh.params_.targets);
        UpdateIcons(sprites, 52);

        UpdateIconState(0, EmphasizedIconStates.Inactive);
        MissionUpdated(missionBeh);
        
        StartTrackingTargets(missionBeh.params_.targets);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void MissionUpdated(MissionBehaviour missionBeh)
    {
        // Counts the targets whose hack module reports HackComplete and compares that with the
        // target count. With 3 targets and 2 hacks done, the icon stays inactive. An empty target
        // list gives 0 == 0 and counts as completed.
        if (missionBeh.params_.targets.Where(beh => ((HackModule)beh.GetControllableModule(ModuleType.Hack)).HackComplete).Count() == missionBeh.params_.targets.Count())
        {
            UpdateIconState(0, EmphasizedIconStates.Completed);
            return;
        }
        UpdateIconState(0, EmphasizedIconStates.Inactive);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void BehaviourEnd(MissionBehaviour missionBeh)
    {
        base.BehaviourEnd(missionBeh);
    }
}
