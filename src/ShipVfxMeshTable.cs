/*
 * Table asset that holds a list of ship VFX pairs.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "ShipVfxMeshTable", menuName = "CG/Data Tables/ShipVfxMeshTable")]
public class ShipVfxMeshTable : DataTable <ShipVfxMeshTable> {
	public List <ShipVfxPair> ShipVfxPairs;
}
