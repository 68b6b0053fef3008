using SYSALIN.Objects;
using ResourceAssets;
using UnityEngine;

/// <summary>
/// A loadout asset that can be referenced from tables.
/// </summary>
[CreateAssetMenu(menuName="Game Session/ShipLoadoutData")]
public partial class ShipLoadoutData : SelfReferencingScriptableObject
{
    //Persistancy Data
    
    public ShipLoadout ShipLoadout;
}
