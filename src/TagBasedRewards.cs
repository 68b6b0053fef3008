/*
 * Pairs a reward configuration with the tag reference it requires.
 */
using SYSALIN.Rewards;
using Gameplay.Tags;
using ResourceAssets;
using UnityEngine;

[System.Serializable]
public class TagBasedRewards
{
    [CsTagRef]
    public ScriptableObjectRef RewardRequiredTag;
    public RewardConfiguration Rewards;
}
