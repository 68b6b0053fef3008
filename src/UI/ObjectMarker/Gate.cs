namespace SYSALIN.Space
{
    /// <summary>
    /// A gate structure in a sector.
    /// </summary>
    public class Gate : OrbitObject
    {
    }
}
