using System;
using UnityEngine;

/// <summary>
/// The container for drops pertaining to a campaign chapter, divided by difficulty.
/// Contains a serialized dictionary of difficulty to combat item drops.
/// </summary>
[Serializable]
public class ChapterDropConfig
{
    #region Difficulty-to-Drops Dictionary Serialized Class

    /// <summary>
    /// A concrete subclass is needed so that Unity can serialize the generic dictionary.
    /// </summary>
    [Serializable]
    public class DifficultyDropsSerializedDictionary : SerializableDictionaryBase<DifficultyModifier, DropBucket>
    {
    }
    #endregion
    public DifficultyDropsSerializedDictionary DifficultyDrops;
    /// <summary>
    /// Boss drops are kept separately and are not keyed by difficulty.
    /// </summary>
    public DropBucket BossDrops;
    /// <summary>
    /// Weight of each enemy level and each difficulty when a drop is rolled; clamped at both ends.
    /// </summary>
    public AnimationCurve LevelWeightDistribution = new AnimationCurve();
    public AnimationCurve DifficultyWeightDistribution = new AnimationCurve();

}
