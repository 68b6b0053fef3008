/*
 * Shows one large icon with a progress bar and a percentage label for a download objective, driven
 * by the behaviour's wait timer. BehaviourStart builds the icon and finds the bar and label. It
 * subscribes to the timer's progress event only when the behaviour has a scan component.
 * BehaviourEnd uses the same condition to unsubscribe, so the two checks must stay in step.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Game.Missions;
using SYSALIN.Space;
using UnityEngine;
using UnityEngine.UIElements;


public class EmphasizedDownload : EmphasizedObjectiveUIBase
{
    public BarFillVE _progressBar;
    public UnityEngine.UIElements.Label _percentLabel;
    public WaitForTimerObject _wait;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void BehaviourStart(MissionBehaviour missionBeh)
    {
        base.BehaviourStart(missionBeh);

        // 1 icon, representing a single batch of targets
        UpdateIconCount(1);

        var sprites = GetEmphasizedSprites(missionBeh.params_.targets);
        UpdateIcons(sprites, 52);

        _progressBar = IconContainer.Q<BarFillVE>();
        _progressBar.AddToClassList("emphasized-progress-bar");

        _percentLabel = IconContainer.Q<UnityEngine.UIElements.Label>(className: "emphasized-label-center");
        _percentLabel.text = "0";

        // The timer is cast and stored even when no scan component is present; in that case it is
        // simply not subscribed.
        _wait = (WaitForTimerObject)((MissionDownloadBC)missionBeh)._waitTimer;

        if (((MissionDownloadBC)missionBeh)._scanComponent != null)
        {
            _wait.OnProgressUpdated += ProgressUpdated;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ProgressUpdated(float f)
    {
        _progressBar.FillValue = f;
        // Progress arrives as a fraction: 0.437 becomes 43.7, and the int cast truncates it, so
        // the label shows 43.
        _percentLabel.text = ((int)(f * 100)).ToString();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void MissionUpdated(MissionBehaviour missionBeh)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void BehaviourEnd(MissionBehaviour missionBeh)
    {
        base.BehaviourEnd(missionBeh);
        if (((MissionDownloadBC)missionBeh)._scanComponent != null)
        {
            _wait.OnProgressUpdated -= ProgressUpdated;
        }
    }
}
