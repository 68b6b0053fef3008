/*
 * Shows one large icon with a wave progress bar and a centred count for a desecration objective,
 * fed by a spawner that may not exist yet when the panel opens. BehaviourStart builds the icon,
 * stores the behaviour on it, and finds the bar and label inside the icon container. It then
 * either binds to the spawner at once or waits for the behaviour's OnTargetSpawnerAdded event.
 * Once bound, each new wave period refreshes the bar and the count, and BehaviourEnd unhooks from
 * the spawner if one was bound.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Game.Missions;
using SYSALIN.Space;
using Gameplay.NPC.AI;
using UnityEngine;
using UnityEngine.UIElements;


public class EmphasizedDesecration : EmphasizedObjectiveUIBase
{
    public BarFillVE        _progressBar;
    public UnityEngine.UIElements.Label           _iconLabel;
    public Spawner          _spawner;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void BehaviourStart(MissionBehaviour missionBeh)
    {
        base.BehaviourStart(missionBeh);
        
        var sprites = GetEmphasizedSprites(missionBeh.params_.targets);
        // UpdateIconCount runs first, so UpdateIcons also styles the icon it creates.
        UpdateIconCount(1);
        UpdateIcons(sprites, 52);
        // OnSpawnerAdded reads the behaviour back from this icon, so this assignment must happen
        // before the spawner can be bound.
        IconList[0].missionBehaviour = missionBeh;

        MissionDesecrationBC desecrationBeh = (MissionDesecrationBC)missionBeh;

        _progressBar = IconContainer.Q<BarFillVE>();
        _progressBar.AddToClassList("emphasized-progress-bar");

        _iconLabel = IconContainer.Q<UnityEngine.UIElements.Label>(className: "emphasized-label-center");
        // The count stays at 0 until the spawner raises its first new wave period, because binding
        // does not refresh the bar.
        _iconLabel.text = "0";

        // When the spawner is already set, the binding runs at once; otherwise it waits until the
        // behaviour raises OnTargetSpawnerAdded.
        if ((desecrationBeh._targetSpawner != null))
            OnSpawnerAdded();
        else
            desecrationBeh.OnTargetSpawnerAdded += OnSpawnerAdded;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnSpawnerAdded()
    {
        MissionDesecrationBC desecrationBeh = (MissionDesecrationBC)IconList[0].missionBehaviour;

        _spawner = desecrationBeh._targetSpawner;

        _spawner.OnNewWavePeriod += UpdateProgressBar;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateProgressBar()
    {
        // This is the fraction of the wave period elapsed: a counter of 3 against a threshold of
        // 12 fills the bar to 0.25. With float division, a zero threshold yields infinity or NaN
        // rather than throwing.
        float progress = 
            (float)_spawner.wavePeriod.nextWaveCounter / (float)_spawner.wavePeriod.nextWaveThreshold;

        _progressBar.FillValue = progress;
        // The label shows how many ships the spawner currently lists as spawned, not the progress
        // fraction.
        _iconLabel.text = _spawner.spawnedShips.Count.ToString();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void MissionUpdated(MissionBehaviour missionBeh)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void BehaviourEnd(MissionBehaviour missionBeh)
    {
        base.BehaviourEnd(missionBeh);
        IconList[0].missionBehaviour.StateChanged -= BehStateChanged;
        if (_spawner is not null)
            _spawner.OnNewWavePeriod -= UpdateProgressBar;
    }
}
