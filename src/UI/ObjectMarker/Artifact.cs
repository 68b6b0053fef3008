namespace SYSALIN.Space
{
    /// <summary>
    /// An artifact in space that belongs to a place of type T (a location, a star system).
    /// </summary>
    public class Artifact<T> : OrbitObject
    {
    }
}
