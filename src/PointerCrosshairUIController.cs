using System;
using SYSALIN.Ship.Modules.Weapons.SpacecraftTurrets;
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// The pointer crosshair shown while a player operates a turret: set up with the turret, a check
/// that says whether it may show, and the fire action; torn down when the player leaves.
/// </summary>
public class PointerCrosshairUIController : MonoBehaviour
{
    public static PointerCrosshairUIController instance;

    /// <summary>
    /// The turret the crosshair follows, or null while torn down.
    /// </summary>
    public Turret Turret { get; private set; }

    /// <summary>
    /// The action that fires the turret.
    /// </summary>
    public InputAction FireAction { get; private set; }

    private Func<bool> canShow;

    /// <summary>
    /// Whether the crosshair shows: it is set up and its check allows it.
    /// </summary>
    public bool IsShown => Turret != null && (canShow == null || canShow());

    public void Awake()
    {
        instance = this;
    }

    public void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public void Setup(Turret turret, Func<bool> canShow, InputAction fireAction)
    {
        Turret = turret;
        this.canShow = canShow;
        FireAction = fireAction;
    }

    public void TearDown()
    {
        Turret = null;
        canShow = null;
        FireAction = null;
    }
}
