/*
 * An asset listing the fabricator's tiers, together with the tier at which auto-recycle unlocks,
 * stored as an int.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "FabricatorUpgradeData", menuName = "ScriptableObjects/Quests/FabricatorUpgradeData")]
public class FabricatorUpgradeData : ScriptableObject
{
    public int AutoRecycleUnlockTier;
    public List<SYSALIN.Ship.Modules.FabricatorModule.FabricatorTier> FabricatorTiers;
}
