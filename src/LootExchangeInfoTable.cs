using ResourceAssets;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Defines in and outbound items for a clone-tube
/// </summary>
[CreateAssetMenu(fileName = "LootExchangeInfoTable", menuName = "SYSALIN/Data Tables/LootExchangeInfoTable")]
public class LootExchangeInfoTable : DataTable<LootExchangeInfoTable>
{
    /// <summary>
    /// All exchanges, one entry for each in or out trade.
    /// </summary>
    public List<LootExchangeInfo> Items;
}
