/*
 * One exchange: a required quantity of a reward pool item, and the quantity of a reward pool item
 * given for it.
 */
using ResourceAssets;
using Sirenix.OdinInspector;
using System;
using UnityEngine;

[Serializable]
public partial class LootExchangeInfo
{
    public int RequiredQuantity;
    public RewardPoolRef RequiredItem;

    public int RewardedQuantity;
    public RewardPoolRef RewardedItem;
}
