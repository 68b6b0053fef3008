using SYSALIN.Network;
using Opsive.UltimateCharacterController.Character.Abilities;

/// <summary>
/// The turret ability's side of its chair: the activator it is started through, and the inputs
/// taken while this client's user controls the chair.
/// </summary>
public partial class ControllingTurret
{
    public IAbilityActivator MainAbilityActivator;

    public bool inputEnabled;

    /// <summary>
    /// Takes the turret's inputs when the player now controlling the chair is this client's
    /// user.
    /// </summary>
    public void TurretChair_OnPlayerConnected(TurretChair.ControllingPlayer player)
    {
        if (inputEnabled || !allowTurretInput || player == null || player.InputActionReferences == null ||
            player.UserId != CgServer.TryGetLocalUserId)
        {
            return;
        }
        EnableInput();
        inputEnabled = true;
    }

    /// <summary>
    /// Gives the turret's inputs back when this client's user leaves the chair or is replaced.
    /// </summary>
    public void TurretChair_OnPlayerDisconnected(TurretChair.ControllingPlayer player)
    {
        if (!inputEnabled || player == null || player.UserId != CgServer.TryGetLocalUserId)
        {
            return;
        }
        DisableInput();
        inputEnabled = false;
    }
}
