/*
 * Ties the local metrics controller to this component's lifetime. Start activates the metrics and
 * listens for game end, and game end, disable, destroy or StoreData finalize them. The
 * progressSubmitted flag makes finalization run once per activation, however many of those
 * triggers fire.
 */
using SYSALIN.Game;
using SYSALIN.Game.Player;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Space;
using PlayFab.ClientModels;
using Unity.Mathematics;
using UnityEngine;

public class PlayerMetricTracker : MonoBehaviour
{
    public bool progressSubmitted;
    public RepeatEventScheduler.RepeatEventHandle handle;

    public void Start()
    {
        ActivateTrackers();
    }

    public void OnDestroy()
    {
        FinalizeTrackers();
    }

    public void OnEnable()
    {
    }

    public void OnDisable()
    {
        FinalizeTrackers();
    }

    public void GameEnding()
    {
        FinalizeTrackers();
    }

    public void StoreData()
    {
        FinalizeTrackers();
    }

    public void ActivateTrackers()
    {
        // The flag is reset so a fresh activation can be finalized again.
        progressSubmitted = false;
        GameEvents.OnGameEnding += GameEnding;

        PlayerMetricsController.Local.ActivateMetrics();
    }

    public void FinalizeTrackers()
    {
        // Later triggers return here; e.g. OnDisable followed by OnDestroy deactivates the metrics
        // once.
        if (progressSubmitted)
            return;

        GameEvents.OnGameEnding -= GameEnding;

        PlayerMetricsController.Local.DeactivateMetrics(false);

        progressSubmitted = true;
        PlayerMetricsController.Local.UnregisterSystem();
    }
}
