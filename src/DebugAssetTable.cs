/*
 * Data table asset, created from the asset menu, that holds cube, sphere and capsule prefab
 * references.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "DebugAssetTable", menuName = "SYSALIN/Data Tables/DebugAssetTable")]
public class DebugAssetTable : DataTable<DebugAssetTable>
{
    public GameObject Cube;
    public GameObject Sphere;
    public GameObject Capsule;
}
