/*
 * Shows one large icon with a wave progress bar and a count of spawned ships for an infestation
 * objective, reading the spawner the behaviour exposes. Unlike the desecration panel, it takes the
 * spawner directly, subscribes at once, and refreshes the bar as soon as its elements are found.
 * BehaviourEnd unhooks the spawner before calling the base.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Game.Missions;
using SYSALIN.Space;
using Gameplay.NPC.AI;
using UnityEngine;
using UnityEngine.UIElements;


public class EmphasizedInfestation : EmphasizedObjectiveUIBase
{
    public         BarFillVE             _progressBar;
    public         UnityEngine.UIElements.Label               _iconLabel;
    public         Spawner               _spawner;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void BehaviourStart(MissionBehaviour missionBeh)
    {
        base.BehaviourStart(missionBeh);
        
        var sprites = GetEmphasizedSprites(missionBeh.params_.targets);
        // UpdateIconCount runs first, so UpdateIcons also styles the icon it creates.
        UpdateIconCount(1);
        UpdateIcons(sprites, 52);
        IconList[0].missionBehaviour = missionBeh;

        _spawner = ((MissionInfestationBC)missionBeh).Spawner;

        _spawner.OnNewWavePeriod += UpdateProgressBar;

        _progressBar = IconContainer.Q<BarFillVE>();
        _progressBar.AddToClassList("emphasized-progress-bar");

        _iconLabel = IconContainer.Q<UnityEngine.UIElements.Label>(className: "emphasized-label-center");
        _iconLabel.text = "0";

        // Runs once so the bar and count reflect the current wave period instead of the initial
        // zero. This needs _progressBar and _iconLabel to be assigned above.
        UpdateProgressBar();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateProgressBar()
    {
        float progress = 
            (float)_spawner.wavePeriod.nextWaveCounter / (float)_spawner.wavePeriod.nextWaveThreshold;

        _progressBar.FillValue = progress;
        _iconLabel.text = _spawner.spawnedShips.Count.ToString();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void MissionUpdated(MissionBehaviour missionBeh)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void BehaviourEnd(MissionBehaviour missionBeh)
    {
        if (_spawner is not null)
            _spawner.OnNewWavePeriod -= UpdateProgressBar;
        
        base.BehaviourEnd(missionBeh);
        IconList[0].missionBehaviour.StateChanged -= BehStateChanged;
    }
}
