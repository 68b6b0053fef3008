using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using ResourceAssets;
using SYSALIN.Rewards;
using Gameplay.Loot;

/// <summary>
/// This is a master grouping of survivor wave configs. This SO contains a list of survivor wave configs
/// and functions to manipulate them
/// </summary>
[CreateAssetMenu(menuName = "ScriptableObjects/Quests/SurvivorQuestConfig", order = 58)]
public class SurvivorQuestConfiguration : ScriptableObject, ISelfReferencingResourceAsset
{
    [ObjectiveRef]
    public ObjectiveDataRef SurvivorObjectiveData;
    
    public GUIDUnion ContainerGuid { get; set; }

    [SerializeField]
    public List<SurvivorWaveConfiguration> survivorWaveConfigs;
    
    [SerializeField, HideInInspector]
    public GUIDUnion assetGuid;

    /// <summary>
    /// No bounds check, so an index outside 0..Count-1 throws.
    /// </summary>
    public SurvivorWaveConfiguration GetSurvivorWaveConfig(int waveIndex)
    {
        return survivorWaveConfigs[waveIndex];
    }
}

/// <summary>
/// This class represents the configuration of a survivor wave
/// </summary>
[CreateAssetMenu(menuName = "ScriptableObjects/Quests/SurvivorWaveConfig", order = 59)]
public class SurvivorWaveConfiguration : ScriptableObject, ISelfReferencingResourceAsset
{
    public List<RewardModel> SurvivorWaveRewards;
    
    public LootTable WaveLootTable;
    
    public GUIDUnion ContainerGuid { get; set; }

    [SerializeField]
    public GUIDUnion assetGuid;
}
