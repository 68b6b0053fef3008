using System.Collections.Generic;
using ResourceAssets;
using UnityEngine;

/// <summary>
/// QuestTypeManager's start of a session: the quest it begins with and a fresh seed for it.
/// </summary>
public abstract partial class QuestTypeManager
{
    /// <summary>
    /// The quests of this type, in the order they are played.
    /// </summary>
    [SerializeField]
    public List<QuestAssetRef> Quests = new List<QuestAssetRef>();

    /// <summary>
    /// The quest a new session of this type starts with; null when there is none.
    /// </summary>
    public virtual QuestAssetRef GetFirstQuestAsset()
    {
        return Quests != null && Quests.Count > 0 ? Quests[0] : null;
    }

    /// <summary>
    /// A new random seed for a session.
    /// </summary>
    public virtual uint GenerateSessionSeed()
    {
        return (uint)Random.Range(int.MinValue, int.MaxValue);
    }
}
