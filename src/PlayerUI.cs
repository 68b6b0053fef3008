using SYSALIN.Game;
using UnityEngine;

/// <summary>
/// The local player's HUD: the health bar and the death screen; main is the one shown.
/// </summary>
public class PlayerUI : MonoBehaviour
{
    public static PlayerUI main;

    public HealthBarView HealthBar = new HealthBarView();

    /// <summary>
    /// Why the player died as last shown; null while the death screen is hidden.
    /// </summary>
    public DeathCause? ShownDeathCause;

    public bool DeathUIShown;

    public void Awake()
    {
        main = this;
    }

    public void ShowDeathUI(DeathCause? cause)
    {
        ShownDeathCause = cause;
        DeathUIShown = true;
    }

    public void HideDeathUI()
    {
        ShownDeathCause = null;
        DeathUIShown = false;
    }

    /// <summary>
    /// The health bar; implicitSliding is the health shown while the bar slides to a new value.
    /// </summary>
    public class HealthBarView
    {
        public float implicitSliding;
    }
}
