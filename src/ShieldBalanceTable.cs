/*
 * A DataTable asset of shield defaults: the normalized HP share on recharge and the respawn time.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using SYSALIN.Ship.Repair;

[CreateAssetMenu(fileName = "ShieldBalanceTable", menuName = "SYSALIN/Data Tables/ShieldBalanceTable")]
public class ShieldBalanceTable : DataTable<ShieldBalanceTable>
{
    public float DefaultNormalizedPercentHPOnRecharge;
    public float DefaultRespawnTime;
}
