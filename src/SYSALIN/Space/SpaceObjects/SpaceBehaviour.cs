namespace SYSALIN.Space.SpaceObjects
{
    /// <summary>
    /// An object out in space that was made from a template.
    /// </summary>
    public interface SpaceBehaviour
    {
        SpaceObjectTemplate Template { get; }
    }
}
