namespace SYSALIN.Client.Player.Interactions
{
    /// <summary>
    /// An interactable on a vehicle: it counts as within reach by the ray's own length, without
    /// the player distance and upper deck checks.
    /// </summary>
    public class VehicleInteractable : AbstractInteractable
    {
    }
}
