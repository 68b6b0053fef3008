namespace SYSALIN.Client.Ship.Interactions
{
    /// <summary>
    /// Marks a spawned interactable that works as a lever, so objectives can find the levers
    /// among a cell's spawned entities.
    /// </summary>
    public interface ILeverInteractable
    {
    }
}
