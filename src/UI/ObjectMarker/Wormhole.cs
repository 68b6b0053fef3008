namespace SYSALIN.Space
{
    /// <summary>
    /// A wormhole leading out of the sector.
    /// </summary>
    public class Wormhole : OrbitObject
    {
    }
}
