/// <summary>
/// The turret controller of a ship run by the game rather than a player.
/// </summary>
public class ShipNPCTurretController : AutoShootingTurretController
{
}
