using UnityEngine;

/// <summary>
/// Weapons mounted on a pivot beside a turret seat: the weapon object and the spacecraft turret
/// that fires it.
/// </summary>
public class PivotedWeapons : MonoBehaviour
{
    /// <summary>
    /// The weapon object on the pivot; its weapon behaviour shows whether it fires.
    /// </summary>
    public GameObject Turret;

    /// <summary>
    /// The spacecraft turret operated through this pivot.
    /// </summary>
    public SYSALIN.Ship.Modules.Weapons.SpacecraftTurrets.Turret turret;
}
