using System;
using System.Collections.Generic;
using System.Linq;
using ResourceAssets;
using UnityEngine;

/// <summary>
/// A metaquest as its terminal list reads it: which chain it belongs to, when it runs out, the
/// progress kept under each key, its rewards and its context entry.
/// </summary>
public partial class Metaquest
{
    [SerializeField] public QuestChainType questChainType = QuestChainType.MetaQuest;

    public QuestChainType QuestChainType => questChainType;

    /// <summary>
    /// The progress kept on this machine, by progress key.
    /// </summary>
    public static readonly Dictionary<string, MetaquestProgress> _progressByKey = new Dictionary<string, MetaquestProgress>();

    /// <summary>
    /// The progress kept under the key; a new key starts at nothing done.
    /// </summary>
    public MetaquestProgress Progress(string key)
    {
        key ??= string.Empty;
        if (!_progressByKey.TryGetValue(key, out var progress))
        {
            progress = new MetaquestProgress();
            _progressByKey[key] = progress;
        }
        return progress;
    }

    /// <summary>
    /// When the quest runs out: a daily one at the next midnight (UTC), a weekly one at the start
    /// of next week (Monday, UTC).
    /// </summary>
    public MetaquestExpiration Expiration
    {
        get
        {
            var today = DateTime.UtcNow.Date;
            switch (Interval)
            {
                case MetaquestCompletionInterval.Daily:
                    return new MetaquestExpiration(today.AddDays(1));
                case MetaquestCompletionInterval.Weekly:
                    int daysSinceMonday = ((int)today.DayOfWeek + 6) % 7;
                    return new MetaquestExpiration(today.AddDays(7 - daysSinceMonday));
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// What completing the quest gives: the reward pool and each of the rewards in it.
    /// </summary>
    public IEnumerable<IPresentableResourceAsset> GetRewards()
    {
        var poolDef = Reward?.Def;
        if (poolDef == null)
            yield break;
        yield return poolDef;
        var pool = poolDef.Asset;
        if (pool?.Rewards == null)
            yield break;
        foreach (var reward in pool.Rewards.Where(r => r?.Def != null))
            yield return reward.Def;
    }

    public IResourceAssetContextInfo GetContextInfo() => guid.GetContextInfo();
}

/// <summary>
/// The chain a quest belongs to.
/// </summary>
public enum QuestChainType
{
    None,
    MetaQuest
}

/// <summary>
/// A quest's progress under one key: how many times it was done, whether it is complete and
/// whether its reward was claimed.
/// </summary>
public class MetaquestProgress
{
    public int Count;
    public bool IsComplete;
    public bool IsClaimed;

    public int GetCount() => Count;
}

/// <summary>
/// The moment a quest runs out.
/// </summary>
public class MetaquestExpiration
{
    public DateTime ExpirationTime { get; }

    public MetaquestExpiration(DateTime expirationTime)
    {
        ExpirationTime = expirationTime;
    }
}
