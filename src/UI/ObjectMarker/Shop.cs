namespace SYSALIN.Space
{
    /// <summary>
    /// A trading station in a sector.
    /// </summary>
    public class Shop : OrbitObject
    {
    }
}
