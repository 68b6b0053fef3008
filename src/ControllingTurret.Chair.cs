using Opsive.UltimateCharacterController.Character.Abilities;

/// <summary>
/// The turret ability's activation source and its answers to the chair's player notices: the
/// turret's inputs are taken while the local player controls the chair.
/// </summary>
public partial class ControllingTurret
{
    public IAbilityActivator MainAbilityActivator;

    private bool inputEnabled;

    /// <summary>
    /// Takes the turret's inputs when the player now controlling the chair is this client's user.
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
