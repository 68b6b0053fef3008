using ResourceAssets;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Container of manual Pre-Order Rewards. Remove entries when they are no longer valid.
/// </summary>
[CreateAssetMenu(fileName = "ManualRewardTable", menuName = "SYSALIN/Data Tables/ManualRewardTable")]
public class ManualRewardTable : DataTable<ManualRewardTable>
{
    /// <summary>
    /// Reward items granted by hand.
    /// </summary>
    public List<UnlockItemRef> EarlyAccessRewards;
}
