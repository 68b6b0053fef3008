/*
 * Defines an achievement asset that takes its progress from one of two sources chosen by Source: a
 * PlayerMetric stored on the asset itself, or an external metric found through a reference.
 * Activate loads the chosen metric and subscribes to its progress updates. Each update tries to
 * unlock the achievement, and a successful unlock calls Deactivate, which unsubscribes from and
 * unloads the same source. GetCurrentProgress reads from that source, with or without a player
 * profile, and returns -1 when no metric can be found.
 */
using System.Collections.Generic;
using SYSALIN.Profile;
using ResourceAssets;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Serialization;

[CreateAssetMenu(fileName = "AchievementData", menuName = "SYSALIN/Metrics/Achievement")]
public partial class Achievement : ScriptableObject, ISelfReferencingResourceAsset
{
    [SerializeField] 
    public GUIDUnion assetGUID;
    public AchievementVisibility Visibility;
    public AchievementSource Source;
    public int RequiredForCompletion;


    /// <summary>
    /// FormerlySerializedAs lets assets saved while this field was named SteamID still load their
    /// value into AchievementID.
    /// </summary>
    [FormerlySerializedAs("SteamID")]
    public string AchievementID;

    [SerializeReference] 
    public PlayerMetric LocalMetric;

    [MetricRef]
    public TrackedMetricRef ExternalMetric;

    /// <summary>
    /// Exposes assetGUID as the container GUID, so reads and writes go straight to the serialized
    /// field.
    /// </summary>
    public GUIDUnion ContainerGuid
    {
        get => assetGUID;
        set => assetGUID = value;
    }

    public enum AchievementVisibility
    {
        Visible,
        Hidden,
        Secret
    }

    public void Activate()
    {
        switch (Source)
        {
            case AchievementSource.LocalMetric:
                LocalMetric?.Load();
                LocalMetric?.RegisterOnProgressUpdate(OnLocalMetricProgressChange);
                break;
            case AchievementSource.TrackedMetric:
                // The reference is loaded before the lookup runs. If TryGetMetric finds nothing,
                // only a warning is logged and no callback is registered.
                ExternalMetric.Load();
                if (ExternalMetric.TryGetMetric(out var metric))
                    metric.RegisterOnProgressUpdate(OnTrackedMetricProgressChange);
                else
                    Debug.LogWarning($"{name} is configured to use an external metric, but could not find a source");
                break;
            case AchievementSource.None:
                Debug.LogWarning($"{name} achievement has no source and won't be activatable");
                break;
        }
    }

    /// <summary>
    /// The progress value is ignored, so any change triggers an unlock attempt. After a successful
    /// unlock, Deactivate removes this callback and later updates stop reaching the achievement.
    /// </summary>
    public void OnTrackedMetricProgressChange(PlayerMetric metric, int progress)
    {
        var unlockedSuccessfully = TryUnlock();
        if (unlockedSuccessfully)
            Deactivate();
    }

    public void OnLocalMetricProgressChange(PlayerMetric metric, int progress)
    {
        var unlockedSuccessfully = TryUnlock();
        if (unlockedSuccessfully)
            Deactivate();
    }


    /// <summary>
    /// Mirrors Activate for the same Source, passing false to RegisterOnProgressUpdate to remove
    /// the callback. It returns 1 in every case, including when Source is None.
    /// </summary>
    public int Deactivate()
    {
        switch (Source)
        {
            case AchievementSource.LocalMetric:
                LocalMetric?.RegisterOnProgressUpdate(OnLocalMetricProgressChange, false);
                LocalMetric?.Unload();
                break;
            case AchievementSource.TrackedMetric:
                ExternalMetric.Unload();
                if (ExternalMetric.TryGetMetric(out var metric))
                    metric.RegisterOnProgressUpdate(OnTrackedMetricProgressChange, false);
                break;
            case AchievementSource.None:
                break;
        }
        return 1;
    }

    public void Clean()
    {
    }

    public List<UnlockItemDef> UnlockableItem { get; }

    /// <summary>
    /// Only the tracked source is expected here, as the assert states. When Source is None or the
    /// external metric cannot be found, it logs a warning and returns -1.
    /// </summary>
    public int GetCurrentProgress(IPlayerProfile profile)
    {
        Debug.Assert(Source == AchievementSource.TrackedMetric,
            $"Calling overload of GetCurrentProgress for {name} in incorrect context. Expected a host context");

        switch (Source)
        {
            case AchievementSource.LocalMetric:
                // ReSharper disable once Unity.PerformanceCriticalCodeInvocation
                return LocalMetric.GetProgress(profile);
            case AchievementSource.TrackedMetric:
                if (ExternalMetric.TryGetMetric(out var localMetric))
                    return localMetric.GetProgress(profile);
                break;
            case AchievementSource.None:
                break;
        }

        Debug.LogWarning($"Unable to gather progress from metric source {Source}");
        return -1;
    }

    public int GetCurrentProgress()
    {
        switch (Source)
        {
            case AchievementSource.LocalMetric:
                // ReSharper disable once Unity.PerformanceCriticalCodeInvocation
                return LocalMetric.GetProgress();
            case AchievementSource.TrackedMetric:
                // Without an InstallationManager instance, tracked progress reads as 0 instead of
                // the -1 failure value.
                if (InstallationManager.Instance == null)
                    return 0;

                if (ExternalMetric.TryGetMetric(out var localMetric))
                    return localMetric.GetProgress();
                break;
            case AchievementSource.None:
                break;
        }

        Debug.LogWarning($"Unable to gather progress from metric source {Source}");
        return -1;
    }
}
