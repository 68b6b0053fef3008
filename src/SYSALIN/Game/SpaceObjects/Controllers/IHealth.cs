namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// The health of an object that someone owns: the id of its owner, by which the hacking
    /// mini-games find who is working on it.
    /// </summary>
    public interface IHealth
    {
        int OwningId { get; }
    }
}
