namespace SYSALIN.Space
{
    /// <summary>
    /// Base of the space objects that carry their own localized name.
    /// </summary>
    public abstract class AbstractSpaceObject : OrbitObject
    {
    }
}
