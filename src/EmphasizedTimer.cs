using System;
using System.Linq;
using System.Runtime.CompilerServices;
using SYSALIN.Game.Missions;
using SYSALIN.Space;
using UnityEngine;
using UnityEngine.UIElements;


/// <summary>
/// Panel with a single icon and a countdown label read from the protect behaviour's WaitDuration.
/// </summary>
public class EmphasizedTimer : EmphasizedObjectiveUIBase
{
    public UnityEngine.UIElements.Label _timer;
    public WaitDuration _wait;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void BehaviourStart(MissionBehaviour missionBeh)
    {
        base.BehaviourStart(missionBeh);

        var sprites = GetEmphasizedSprites(missionBeh.params_.targets);
        // UpdateIconCount runs first, so UpdateIcons also styles the icon it creates.
        UpdateIconCount(1);
        UpdateIcons(sprites, 52);
        IconList[0].missionBehaviour = missionBeh;

        // The cast happens before the null check below, so _wait is null whenever there is no
        // timer, as for a neutral protect behaviour.
        _wait = _wait = (WaitDuration)(missionBeh as MissionProtectBC)?._waitTimer;

        if ((missionBeh as MissionProtectBC)?._waitTimer != null)
        {
            _timer = IconContainer.Q<UnityEngine.UIElements.Label>(className: "emphasized-label-center");
            _timer.text = _wait.fTimer.ToString("F2");

            UpdateTimer(missionBeh);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTimer(MissionBehaviour missionBeh)
    {
        // Tick advances the timer, so every call moves the countdown forward as well as updating
        // the label.
        if (_wait != null)
            _wait.Tick();

        // The label is left unchanged once the timer is no longer above zero.
        if (_wait.fTimer > 0f)
            _timer.text = _wait.fTimer.ToString("F2");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void BehaviourEnd(MissionBehaviour missionBeh)
    {
        base.BehaviourEnd(missionBeh);

        EndTimer();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void EndTimer()
    {
        if (_timer != null)
            _timer.text = "0.0";
        // Adds two icons per live target on top of the icons already in IconList, then fills
        // pairs from index 0.
        UpdateIconCount((IconList[0].missionBehaviour.params_.targets.Count(x => x) * 2));

        int i = 0;
        foreach (OrbitObject target in IconList[0].missionBehaviour.params_.targets)
        {
            // Only live targets move the index forward, two icons at a time.
            if (target)
            {
                IconList[i].SetInvisible();
                IconList[i + 1].SetDepleted();
                i += 2;
            }
        }
    }
}
