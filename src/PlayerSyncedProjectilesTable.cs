/*
 * A DataTable asset listing player-synced projectiles as MonoBehaviour references.
 */
using ResourceAssets;
using UnityEngine;

[CreateAssetMenu(fileName = "PlayerSyncedProjectilesTable", menuName = "SYSALIN/Data Tables/PlayerSyncedProjectilesTable")]
public class PlayerSyncedProjectilesTable : DataTable<PlayerSyncedProjectilesTable>
{
    public System.Collections.Generic.List<MonoBehaviourRef> PlayerSyncedProjectiles;
}
